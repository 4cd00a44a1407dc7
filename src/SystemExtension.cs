/// <summary>
/// Deep-copies an object by a JSON round trip; only members Json.NET serializes survive.
/// </summary>
public static class SystemExtension
{
    public static T Clone<T>(this T source)
    {
        string serializeObject = Newtonsoft.Json.JsonConvert.SerializeObject(source);
        return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(serializeObject);
    }
}

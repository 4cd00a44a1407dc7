namespace NCafePost.Model
{
    /// <summary> 닉네임 목록 항목 </summary>
    public class NickInfo
    {
        public string NikName { get; set; }
    }
}

using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace NCafePost.Common
{
    /// <summary> 서버 통신 </summary>
    public static class WebControllor
    {
        /// <summary> 폼 데이터를 POST 로 보내고 JSON 응답을 돌려준다. </summary>
        public static JObject ServerSender(string url, string body)
        {
            byte[] data = Encoding.UTF8.GetBytes(body);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = data.Length;

            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);

            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return JObject.Parse(reader.ReadToEnd());
        }
    }
}

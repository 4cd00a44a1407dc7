using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using NCafePost.Common;
using Xunit;

// 현재 폴더를 바꾸는 테스트가 있으므로 차례로 돌린다.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NCafePost.Tests
{
    public class ServerAndCloneTests
    {
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public async Task ServerSender_PostsTheBodyAndParsesTheReply()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/lib/control.siso";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url.Substring(0, url.LastIndexOf('/') + 1));
            listener.Start();
            string received = null;
            Task server = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                    received = reader.ReadToEnd();
                byte[] reply = Encoding.UTF8.GetBytes("{\"result\":\"N\",\"message\":\"아이디 또는 비밀번호가 다릅니다.\"}");
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            });

            var result = WebControllor.ServerSender(url, "m_id=user&m_pass=pw&dbControl=setMemberUserLoginCk");
            await server;
            listener.Stop();

            Assert.Equal("m_id=user&m_pass=pw&dbControl=setMemberUserLoginCk", received);
            Assert.Equal("N", (string)result["result"]);
            Assert.Equal("아이디 또는 비밀번호가 다릅니다.", (string)result["message"]);
        }

        [Fact]
        public void ServerSender_ThrowsWhereNothingListens()
        {
            Assert.ThrowsAny<WebException>(() => WebControllor.ServerSender("http://127.0.0.1:" + FreePort() + "/", "m_id=user"));
        }

        [Fact]
        public void Clone_GivesACopyThatChangesApart()
        {
            Dictionary<string, List<string>> source = new Dictionary<string, List<string>> { { "NICKS", new List<string> { "kim" } } };

            Dictionary<string, List<string>> copy = source.Clone();
            copy["NICKS"].Add("lee");

            Assert.Equal(new[] { "kim" }, source["NICKS"]);
            Assert.Equal(new[] { "kim", "lee" }, copy["NICKS"]);
        }
    }
}

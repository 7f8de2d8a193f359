using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using DrawViewService;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrawView.Tests.Service
{
    public class DrawViewServiceTests
    {
        [Fact]
        public async Task StartAndStop_PostState1Then0WithThisDevicesInfo()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            var posts = new List<string>();
            var server = Task.Run(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    var ctx = listener.GetContext();
                    using (var reader = new StreamReader(ctx.Request.InputStream))
                        posts.Add(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " " + reader.ReadToEnd());
                    byte[] reply = System.Text.Encoding.UTF8.GetBytes("{\"isSucceed\":true,\"Message\":\"ok\",\"StatusCode\":\"200\",\"data\":\"\"}");
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                }
            });

            string saved = CommonHttpWebRequest.m_serviceAddress;
            CommonHttpWebRequest.m_serviceAddress = "http://localhost:" + port;
            try
            {
                var service = new global::DrawViewService.DrawViewService();
                // The service host calls these protected handlers; reach them the same way.
                var type = typeof(global::DrawViewService.DrawViewService);
                type.GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { null });
                type.GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
                Assert.Same(server, await Task.WhenAny(server, Task.Delay(10000)));
            }
            finally
            {
                CommonHttpWebRequest.m_serviceAddress = saved;
                listener.Close();
            }

            string mac = System.BitConverter.ToString(NetworkInterface.GetAllNetworkInterfaces()[0].GetPhysicalAddress().GetAddressBytes());
            Assert.Equal(2, posts.Count);
            for (int i = 0; i < 2; i++)
            {
                Assert.StartsWith("POST /DatDeviceinfo/AddDeviceinfo model=", posts[i]);
                JObject model = JObject.Parse(posts[i].Substring(posts[i].IndexOf("model=") + 6));
                Assert.Equal(1 - i, (int)model["State"]);
                Assert.Equal(mac, (string)model["mac"]);
                Assert.Equal("ZALTERIA", (string)model["DeviceType"]);
            }
        }
    }
}

/*
 * Tests drive the Windows service's start, stop and shutdown handlers and its POST helper against
 * a local HttpListener that stands in for the device registry. Registry picks a free port, points
 * the shared static CommonHttpWebRequest.m_serviceAddress at it, and returns a task that ends
 * after the expected number of requests. Each test saves that address first and restores it in
 * finally, because later tests share it, and it closes the listener there too. Tests wait up to
 * ten seconds for the registry task, then check the recorded "METHOD path model" lines.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using DrawViewService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrawView.Tests.Service
{
    public class DrawViewServiceTests
    {
        [Fact]
        public async Task StartAndStop_PostState1Then0WithThisDevicesInfo()
        {
            var posts = new List<string>();
            string saved = CommonHttpWebRequest.m_serviceAddress;
            // Two requests are expected, one from OnStart and one from OnStop, and the task
            // completes only after both arrive.
            var server = Registry(posts, 2, out HttpListener listener);
            try
            {
                var service = new global::DrawViewService.DrawViewService();
                // The service host calls these protected handlers; reach them the same way.
                var type = typeof(global::DrawViewService.DrawViewService);
                // The single null element is passed as OnStart's argument array.
                type.GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { null });
                type.GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
                // If the posts don't arrive within ten seconds, the delay wins and Assert.Same
                // fails instead of the test hanging.
                Assert.Same(server, await Task.WhenAny(server, Task.Delay(10000)));
            }
            finally
            {
                CommonHttpWebRequest.m_serviceAddress = saved;
                listener.Close();
            }

            // The expected mac is the first interface's bytes in BitConverter's dashed hex form,
            // e.g. bytes 0x00, 0x1A, 0x2B give "00-1A-2B".
            string mac = System.BitConverter.ToString(NetworkInterface.GetAllNetworkInterfaces()[0].GetPhysicalAddress().GetAddressBytes());
            Assert.Equal(2, posts.Count);
            for (int i = 0; i < 2; i++)
            {
                Assert.StartsWith("POST /DatDeviceinfo/AddDeviceinfo ", posts[i]);
                JObject model = JObject.Parse(posts[i].Substring("POST /DatDeviceinfo/AddDeviceinfo ".Length));
                // With 1 - i, the first post (start) must carry State 1 and the second (stop)
                // State 0, so their order is checked too.
                Assert.Equal(1 - i, (int)model["State"]);
                Assert.Equal(mac, (string)model["mac"]);
                Assert.Equal("ZALTERIA", (string)model["DeviceType"]);
            }
        }

        [Fact]
        public async Task WindowsShutdown_PostsState0()
        {
            var posts = new List<string>();
            string saved = CommonHttpWebRequest.m_serviceAddress;
            // Only the shutdown handler posts here, so one request is expected.
            var server = Registry(posts, 1, out HttpListener listener);
            try
            {
                var service = new global::DrawViewService.DrawViewService();
                // The service host's control handler, as the service manager calls it; 5 is
                // SERVICE_CONTROL_SHUTDOWN.
                typeof(global::DrawViewService.DrawViewService).BaseType.GetMethod("Win32HandlerFn", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(service, new object[] { 5, 0, System.IntPtr.Zero, System.IntPtr.Zero });
                Assert.Same(server, await Task.WhenAny(server, Task.Delay(10000)));
            }
            finally
            {
                CommonHttpWebRequest.m_serviceAddress = saved;
                listener.Close();
            }

            // Assert.Single also fails if more than one post arrived.
            Assert.Equal(0, (int)JObject.Parse(Assert.Single(posts).Substring("POST /DatDeviceinfo/AddDeviceinfo ".Length))["State"]);
        }

        [Fact]
        public void Start_ReportFailsAndLogFolderCannotBeCreated_StartReturns()
        {
            string saved = CommonHttpWebRequest.m_serviceAddress;
            // GetTempFileName creates a real file, so a folder path beneath it can't be created;
            // the file is deleted in finally.
            string file = Path.GetTempFileName();
            try
            {
                // Nothing listens on port 1, so the start report fails and is logged.
                CommonHttpWebRequest.m_serviceAddress = "http://localhost:1";
                var service = new global::DrawViewService.DrawViewService();
                var type = typeof(global::DrawViewService.DrawViewService);
                // A log folder under a plain file can't be created, so no log file can be opened.
                type.GetField("m_tempFilePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, Path.Combine(file, "temp"));
                // The test passes only if OnStart returns, since reflection wraps any exception it
                // throws and the test then fails.
                type.GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { null });
            }
            finally
            {
                CommonHttpWebRequest.m_serviceAddress = saved;
                File.Delete(file);
            }
        }

        [Fact]
        public async Task Post_ModelWithPlusAndAmpersand_ArrivesUnchangedAsFormField()
        {
            // The offset's plus sign and SchoolID's ampersand and percent would be altered or
            // split by form encoding if they were not escaped.
            string message = JsonConvert.SerializeObject(new Deviceinfo { State = 1, BootTime = "2026-12-13T21:20:14+08:00", SchoolID = "R&D 100%" });
            var posts = new List<string>();
            string saved = CommonHttpWebRequest.m_serviceAddress;
            var server = Registry(posts, 1, out HttpListener listener);
            try
            {
                var res = CommonHttpWebRequest.InvokWetPost(CommonHttpWebRequest.EnumApiMethod.AddDeviceinfo,
                    CommonHttpWebRequest.EnumApiType.DatDeviceinfo, message);
                Assert.Same(server, await Task.WhenAny(server, Task.Delay(10000)));
                // IsSucceed comes from the registry's JSON reply, whose isSucceed is true.
                Assert.True(res.IsSucceed);
            }
            finally
            {
                CommonHttpWebRequest.m_serviceAddress = saved;
                listener.Close();
            }

            Assert.Equal("POST /DatDeviceinfo/AddDeviceinfo " + message, Assert.Single(posts));
        }

        /// <summary>
        /// Starts the device registry on a free local port and points the service's address at it.
        /// It answers count POSTs, recording "METHOD path model" with the form field "model" decoded
        /// as a form server decodes it.
        /// </summary>
        static Task Registry(List<string> posts, int count, out HttpListener listener)
        {
            // Binding port 0 lets the OS choose a free port; the probe is stopped so the
            // HttpListener can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var registry = new HttpListener();
            registry.Prefixes.Add("http://localhost:" + port + "/");
            registry.Start();
            listener = registry;
            CommonHttpWebRequest.m_serviceAddress = "http://localhost:" + port;
            return Task.Run(() =>
            {
                for (int i = 0; i < count; i++)
                {
                    var ctx = registry.GetContext();
                    string body;
                    using (var reader = new StreamReader(ctx.Request.InputStream))
                        body = reader.ReadToEnd();
                    // The body is split on '&' before decoding, so an escaped ampersand stays
                    // inside the value; Substring(6) drops "model=", and a missing field gives
                    // null.
                    string model = body.Split('&').Where(f => f.StartsWith("model=")).Select(f => WebUtility.UrlDecode(f.Substring(6))).FirstOrDefault();
                    posts.Add(ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " " + model);
                    // Each request gets a reply with isSucceed true, which the client reads as
                    // success.
                    byte[] reply = System.Text.Encoding.UTF8.GetBytes("{\"isSucceed\":true,\"Message\":\"ok\",\"StatusCode\":\"200\",\"data\":\"\"}");
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    // Closing the response sends it, so the client's request can return.
                    ctx.Response.Close();
                }
            });
        }
    }
}

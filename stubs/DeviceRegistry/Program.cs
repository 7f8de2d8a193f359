// Stand-in for the maker's device-registry web API that DrawViewService reports to
// ({ApiAddress}/DatDeviceinfo/AddDeviceinfo). The real server can't be had here: this small local
// HTTP endpoint accepts that call, records the form field "model" it is sent (printed and appended
// to a file, one line per call) and answers in the reply shape the service reads.
// Usage: mono DeviceRegistry.exe [prefix, default http://localhost:5080/] [file, default DeviceRegistry.log]
using System;
using System.IO;
using System.Net;
using System.Text;

namespace DeviceRegistry
{
    static class Program
    {
        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:5080/";
            string file = args.Length > 1 ? args[1] : "DeviceRegistry.log";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("DeviceRegistry stand-in listening on " + prefix + ", recording to " + file);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                int status = 404;
                string reply = "";
                if (ctx.Request.HttpMethod == "POST" && ctx.Request.Url.AbsolutePath.TrimEnd('/') == "/DatDeviceinfo/AddDeviceinfo")
                {
                    string body;
                    using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    string model = FormField(body, "model");
                    bool ok = !string.IsNullOrEmpty(model);
                    if (ok)
                    {
                        string line = DateTime.Now.ToString("s") + " " + model;
                        Console.WriteLine(line);
                        File.AppendAllText(file, line + Environment.NewLine);
                    }
                    status = 200;
                    reply = "{\"isSucceed\":" + (ok ? "true" : "false") + ",\"Message\":\"" + (ok ? "recorded" : "no model") +
                            "\",\"StatusCode\":\"" + (ok ? 200 : 400) + "\",\"data\":\"\"}";
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        /// <summary>Value of one field of an application/x-www-form-urlencoded body, or null.</summary>
        static string FormField(string body, string name)
        {
            foreach (string pair in body.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && WebUtility.UrlDecode(pair.Substring(0, eq)) == name)
                    return WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return null;
        }
    }
}

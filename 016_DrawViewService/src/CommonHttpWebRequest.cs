/*
 * Posts a JSON payload to a web API and turns the JSON reply into a JsonData result. The base
 * address comes from the ApiAddress app setting, and the path is built from the two enum member
 * names, so renaming an enum member changes the endpoint it calls. Failures while sending, reading
 * or parsing come back as a JsonData with IsSucceed false and the exception message. A failure
 * before the request is sent returns null, so callers must check for both outcomes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace DrawViewService
{
    public class CommonHttpWebRequest
    {
        /// <summary>
        /// 访问api方法
        /// </summary>
        public enum EnumApiMethod
        {
            /// <summary>
            /// 添加设备配置
            /// </summary>
            AddDeviceinfo,
            /// <summary>
            /// 软件使用情况
            /// </summary>
            AddSoftware
        }

        /// <summary>
        /// 子web api
        /// </summary>
        public enum EnumApiType
        {
            /// <summary>
            /// 运行日志相关
            /// </summary>
            DatRunlog,
            /// <summary>
            /// 上传设备配置
            /// </summary>
            DatDeviceinfo

        }
        /// <summary>
        /// api访问地址
        /// </summary>
        public static string m_serviceAddress = System.Configuration.ConfigurationManager.AppSettings["ApiAddress"];
        /// <summary>
        /// Sent as the "Succes" request header, but only when it is non-empty.
        /// </summary>
        public static string Succes = "";//请求必须头部(API/DataRunlog/AddRunlog)
        private static readonly object RootDirectory = "USB:";//U盘标识
        public static string SaveCourseware = "";//课件缓存目录
        /// <summary>
        /// 请求webapi接口，获取数据
        /// </summary>
        /// <param name="method"></param>
        /// <param name="apitype"></param>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static JsonData InvokWetPost(EnumApiMethod method, EnumApiType apitype = EnumApiType.DatDeviceinfo, string arr = null)
        {
            // The outer catch covers failures before the inner try, such as building the request.
            // If ApiAddress is missing, the URL becomes the relative path
            // "/DatDeviceinfo/AddDeviceinfo", WebRequest.Create throws, and the method returns
            // null.
            try
            {
                string WebApi = string.Empty;

                // For a base address B with the default arguments, the URL becomes
                // "B/DatDeviceinfo/AddDeviceinfo".
                WebApi += m_serviceAddress + "/" + apitype.ToString() + "/" + method.ToString();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(WebApi);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                if (!string.IsNullOrEmpty(Succes))
                    request.Headers.Add("Succes", Succes);
                // The payload is sent as form field "model"; a null arr yields "model=" with an
                // empty value. The JSON text is URL-encoded before it is written.
                arr = "model=" + WebUtility.UrlEncode(arr);
                // Everything from writing the body to parsing the reply is caught here, so network
                // errors and bad replies become a failed JsonData rather than a null. HTTP error
                // statuses reach this catch too, because GetResponse throws WebException for them.
                try
                {
                    using (StreamWriter dataStream = new StreamWriter(request.GetRequestStream()))
                    {
                        dataStream.Write(arr);
                        dataStream.Close();
                    }


                    string retString;
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        // The Content-Encoding header value is passed to Encoding.GetEncoding.
                        // When the header is absent or empty, UTF-8 is used.
                        string encoding = response.ContentEncoding;
                        if (encoding == null || encoding.Length < 1)
                        {
                            encoding = "UTF-8";
                        }

                        using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encoding)))
                        {
                            retString = reader.ReadToEnd();
                        }
                    }

                    // The reply must be a JSON object holding the keys isSucceed, Message,
                    // StatusCode and data, with matching case. A missing key yields null, and the
                    // ToString call on it throws into the catch below, as does a reply that is not
                    // a JSON object.
                    JObject json = (JObject)JsonConvert.DeserializeObject(retString);

                    return new JsonData()
                    {
                        IsSucceed = (bool)json["isSucceed"],
                        Message = json["Message"].ToString(),
                        StatusCode = json["StatusCode"].ToString(),
                        data = json["data"].ToString()
                    };
                }
                catch (Exception ex)
                {
                    // In this failure result, StatusCode and data stay null.
                    return new JsonData()
                    {
                        IsSucceed = false,
                        Message = ex.Message
                    };
                }
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Result holder filled from the reply. data keeps the "data" token as JSON text, so
        /// callers parse it again if they need its fields.
        /// </summary>
        public class JsonData
        {
            public bool IsSucceed;
            public string Message;
            public string StatusCode;
            public string data;
        }
    }
}

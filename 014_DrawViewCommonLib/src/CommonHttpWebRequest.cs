/*
 * Sends HTTP requests to one server and turns its JSON replies into JsonData objects with a
 * success flag, message, status code and data text. The base URL is the static m_serviceAddress,
 * except in GetWebResourceList, which uses its own fixed address. The upload methods build a
 * multipart body by hand from a header, the file bytes and a footer, all keyed to a boundary made
 * from the current clock ticks. invoke streams the file straight to the request, while
 * invokeFileNew first buffers everything in memory. The POST methods share the static Succes
 * value: they add it as a header when it is non-empty, and InvokeWebGetPost clears it when a
 * failed reply carries one fixed message.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;

namespace DrawView_CommonLib
{
    /// <summary>
    /// Every member is static, so m_serviceAddress, Succes and SaveCourseware act as process-wide
    /// settings read by each call.
    /// </summary>
    public class CommonHttpWebRequest
    {
        /// <summary>
        /// 服务器路径
        /// </summary>
        public static string m_serviceAddress = "http://service.example/";

        /// <summary>
        /// 接口权限
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static JsonData InvokeWebGet(EnumApiMethod method, EnumApiType apitype = EnumApiType.teacher, params string[] arr)
        {
            // The URL is the base address, a fixed path entry and arr[1], so arr must hold at
            // least two elements or an IndexOutOfRangeException is thrown before any request is
            // made.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_serviceAddress + Text2.StringLookup.GetString(0) + arr[1]);
            request.Method = Text2.StringLookup.GetString(58);
            request.ContentType = Text2.StringLookup.GetString(68);
            // The header is added even when Succes is empty, whereas the POST methods below skip
            // it in that case.
            request.Headers.Add(Text2.StringLookup.GetString(118), Succes);
            // There is no try block here, so network errors and the WebException that GetResponse
            // raises for error HTTP statuses reach the caller.
            Stream responseStream = ((HttpWebResponse)request.GetResponse()).GetResponseStream();
            StreamReader reader = new StreamReader(responseStream, Encoding.UTF8);
            string responseText = reader.ReadToEnd();
            reader.Close();
            responseStream.Close();
            // The cast to JObject throws if the reply is not a JSON object, and a missing key
            // makes the bool conversion or ToString throw. These four keys come from their own
            // table entries, separate from those used by the POST methods.
            JObject json = (JObject)JsonConvert.DeserializeObject(responseText);
            return new JsonData
            {
                IsSucceed = (bool)json[Text2.StringLookup.GetString(148)],
                Message = json[Text2.StringLookup.GetString(170)].ToString(),
                StatusCode = json[Text2.StringLookup.GetString(188)].ToString(),
                data = json[Text2.StringLookup.GetString(212)].ToString()
            };
        }

        /// <summary>
        /// 调用传入字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static JsonData InvokePicturePost(string fileName, string suffix, EnumUpload upload)
        {
            // invoke returns null when it fails, and JsonConvert.DeserializeObject throws on a
            // null string, so an upload failure and a malformed reply both end in the catch and
            // yield null.
            try
            {
                JObject json = (JObject)JsonConvert.DeserializeObject(invoke(fileName, suffix, upload));
                return new JsonData
                {
                    IsSucceed = (bool)json[Text2.StringLookup.GetString(228)],
                    Message = json[Text2.StringLookup.GetString(250)].ToString(),
                    StatusCode = json[Text2.StringLookup.GetString(268)].ToString(),
                    data = json[Text2.StringLookup.GetString(292)].ToString()
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Overload that takes a file name or path and always uploads through invokeFileNew with
        /// EnumUpload.UploadFileNew. It parses the reply with the same keys as the other overload
        /// and returns null on any failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static JsonData InvokePicturePost(string address)
        {
            try
            {
                JObject json = (JObject)JsonConvert.DeserializeObject(invokeFileNew(address, EnumApiType.Upload, EnumUpload.UploadFileNew));
                return new JsonData
                {
                    IsSucceed = (bool)json[Text2.StringLookup.GetString(228)],
                    Message = json[Text2.StringLookup.GetString(250)].ToString(),
                    StatusCode = json[Text2.StringLookup.GetString(268)].ToString(),
                    data = json[Text2.StringLookup.GetString(292)].ToString()
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 访问服务器上传文件或图片
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string invoke(string fileName, string suffix, EnumUpload upload = EnumUpload.UploadPicture)
        {
            try
            {
                string url = string.Empty;
                // Only UploadFile, UploadPicture and UpdateFile set a URL. Any other EnumUpload
                // value leaves url empty, so WebRequest.Create throws and the method returns null.
                switch (upload)
                {
                    case EnumUpload.UploadFile:
                        url = m_serviceAddress + Text2.StringLookup.GetString(308);
                        break;
                    case EnumUpload.UploadPicture:
                        url = m_serviceAddress + Text2.StringLookup.GetString(346);
                        break;
                    case EnumUpload.UpdateFile:
                        url = m_serviceAddress + Text2.StringLookup.GetString(392);
                        break;
                }
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = Text2.StringLookup.GetString(430);
                request.Accept = Text2.StringLookup.GetString(442);
                // -1 equals Timeout.Infinite, so waiting for the response never times out here.
                // invokeFileNew keeps the default timeout instead.
                request.Timeout = -1;
                request.KeepAlive = true;
                // The boundary is a fixed prefix plus DateTime.Now.Ticks, formatted with a format
                // string from the table, so it changes from call to call. The same string must
                // appear in the content type, the part header and the footer.
                string boundary = Text2.StringLookup.GetString(452) + DateTime.Now.Ticks.ToString(Text2.StringLookup.GetString(464));
                // The looked-up format string receives the boundary as its {0} argument.
                request.ContentType = string.Format(Text2.StringLookup.GetString(470), boundary);
                string headerFormat = string.Empty;
                string filePath = string.Empty;
                // UploadFile and UpdateFile use the same header pieces. UploadPicture places the
                // suffix argument between two other fixed pieces.
                switch (upload)
                {
                    case EnumUpload.UploadFile:
                        headerFormat = Text2.StringLookup.GetString(540) + boundary + Text2.StringLookup.GetString(548);
                        break;
                    case EnumUpload.UpdateFile:
                        headerFormat = Text2.StringLookup.GetString(540) + boundary + Text2.StringLookup.GetString(548);
                        break;
                    case EnumUpload.UploadPicture:
                        headerFormat = Text2.StringLookup.GetString(540) + boundary + Text2.StringLookup.GetString(760) + suffix + Text2.StringLookup.GetString(928);
                        break;
                }
                // A fileName containing the joiner entry is used as a full path. Otherwise the
                // name is placed under RootDirectory with that same entry between the two parts.
                if (fileName.Contains(Text2.StringLookup.GetString(940)))
                {
                    filePath = fileName;
                }
                else
                {
                    filePath = RootDirectory + Text2.StringLookup.GetString(940) + fileName;
                }
                // The header format takes a fixed field name as {0} and only the file name,
                // without its directory, as {1}.
                string header = string.Format(headerFormat, Text2.StringLookup.GetString(946), Path.GetFileName(filePath));
                byte[] headerBytes = Encoding.UTF8.GetBytes(header);
                FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                byte[] footerBytes = Encoding.UTF8.GetBytes(Text2.StringLookup.GetString(966) + boundary + Text2.StringLookup.GetString(978));
                // ContentLength must equal the exact count of header, file and footer bytes
                // written below. HttpWebRequest throws if a different number of bytes is sent.
                long contentLength = headerBytes.Length + fileStream.Length + footerBytes.Length;
                request.ContentLength = contentLength;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(headerBytes, 0, headerBytes.Length);
                // The file is copied in 4096-byte chunks, so memory use stays fixed whatever the
                // file size.
                byte[] buffer = new byte[4096];
                int bytesRead = 0;
                while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    requestStream.Write(buffer, 0, bytesRead);
                }
                // The file is closed before the footer is written, and the request stream is
                // closed before GetResponse, which completes the upload.
                fileStream.Close();
                requestStream.Write(footerBytes, 0, footerBytes.Length);
                requestStream.Close();
                // The whole reply is read as UTF-8 and returned unparsed. Callers such as
                // InvokePicturePost parse it.
                using (StreamReader reader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream(), Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 访问服务器上传文件或图片
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string invokeFileNew(string fileName, EnumApiType apitype = EnumApiType.Upload, EnumUpload upload = EnumUpload.UploadFileNew)
        {
            try
            {
                // The URL is fixed, and apitype and upload do not change the request.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_serviceAddress + Text2.StringLookup.GetString(990));
                request.Method = Text2.StringLookup.GetString(430);
                request.Accept = Text2.StringLookup.GetString(442);
                request.KeepAlive = true;
                string boundary = Text2.StringLookup.GetString(452) + DateTime.Now.Ticks.ToString(Text2.StringLookup.GetString(464));
                request.ContentType = string.Format(Text2.StringLookup.GetString(470), boundary);
                // Header, file and footer are collected in memory first, so ContentLength can be
                // taken from memoryStream.Length. The buffer grows to the full size of the file.
                MemoryStream memoryStream = new MemoryStream();
                // The header uses the same pieces as the UploadFile case in invoke.
                string headerFormat = Text2.StringLookup.GetString(540) + boundary + Text2.StringLookup.GetString(548);
                string filePath = string.Empty;
                if (fileName.Contains(Text2.StringLookup.GetString(940)))
                {
                    filePath = fileName;
                }
                else
                {
                    filePath = RootDirectory + Text2.StringLookup.GetString(940) + fileName;
                }
                string header = string.Format(headerFormat, Text2.StringLookup.GetString(946), Path.GetFileName(filePath));
                byte[] headerBytes = Encoding.UTF8.GetBytes(header);
                memoryStream.Write(headerBytes, 0, headerBytes.Length);
                byte[] footerBytes;
                // The using block closes the file once its bytes are copied, before anything is
                // sent.
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    byte[] buffer = new byte[1024];
                    int bytesRead = 0;
                    while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        memoryStream.Write(buffer, 0, bytesRead);
                    }
                }
                footerBytes = Encoding.UTF8.GetBytes(Text2.StringLookup.GetString(966) + boundary + Text2.StringLookup.GetString(978));
                memoryStream.Write(footerBytes, 0, footerBytes.Length);
                // The length is read after the footer is written, so it covers all three parts.
                request.ContentLength = memoryStream.Length;
                if (memoryStream != null)
                {
                    // The stream must be rewound, because after the writes its position is at the
                    // end and Read would return 0 at once.
                    memoryStream.Position = 0L;
                    Stream requestStream = request.GetRequestStream();
                    byte[] buffer = new byte[1024];
                    int bytesRead = 0;
                    while ((bytesRead = memoryStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        requestStream.Write(buffer, 0, bytesRead);
                    }
                    memoryStream.Close();
                }
                // The reply is returned as raw UTF-8 text, or null from the catch on any failure.
                using (StreamReader reader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream(), Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static JsonData InvokWetPost(EnumApiMethod method, EnumApiType apitype = EnumApiType.teacher, string body = null)
        {
            try
            {
                string url = string.Empty;
                // The enum values are turned into their member names. For example, apitype teacher
                // and method token give base + entry + "teacher" + entry + "token".
                url = url + m_serviceAddress + Text2.StringLookup.GetString(1034) + apitype.ToString() + Text2.StringLookup.GetString(1046) + method.ToString();
                JsonData result;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = Text2.StringLookup.GetString(430);
                request.ContentType = Text2.StringLookup.GetString(1052);
                // The Succes header is only sent once Succes holds a value.
                if (!string.IsNullOrEmpty(Succes))
                {
                    request.Headers.Add(Text2.StringLookup.GetString(118), Succes);
                }
                // The caller's body is wrapped in a fixed prefix and suffix. A null body adds
                // nothing between them.
                body = Text2.StringLookup.GetString(1088) + body + Text2.StringLookup.GetString(1106);
                try
                {
                    using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                    {
                        writer.Write(body);
                        // The request stream must be closed before GetResponse so that the body is
                        // complete.
                        writer.Close();
                    }
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    string encoding = response.ContentEncoding;
                    // When the reply has no Content-Encoding, a fallback name from the table is
                    // passed to Encoding.GetEncoding. A name it does not know throws, which the
                    // inner catch handles.
                    if (encoding == null || encoding.Length < 1)
                    {
                        encoding = Text2.StringLookup.GetString(1112);
                    }
                    JObject json = (JObject)JsonConvert.DeserializeObject(new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encoding)).ReadToEnd());
                    response.Close();
                    result = new JsonData
                    {
                        IsSucceed = (bool)json[Text2.StringLookup.GetString(228)],
                        Message = json[Text2.StringLookup.GetString(250)].ToString(),
                        StatusCode = json[Text2.StringLookup.GetString(268)].ToString(),
                        data = json[Text2.StringLookup.GetString(292)].ToString()
                    };
                }
                catch (Exception ex)
                {
                    // The inner catch turns any send, read or parse error into a failed JsonData
                    // carrying the exception text, with StatusCode and data left unset. The outer
                    // catch returns null only for errors before that point.
                    result = new JsonData { IsSucceed = false, Message = ex.Message };
                }
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static JsonData InvokeWebGetPost(EnumApiMethod method, EnumApiType apitype = EnumApiType.teacher, params string[] arr)
        {
            try
            {
                string url = string.Empty;
                // The URL is built as in InvokWetPost, from the apitype and method member names.
                url = url + m_serviceAddress + Text2.StringLookup.GetString(1034) + apitype.ToString() + Text2.StringLookup.GetString(1046) + method.ToString();
                JsonData result;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = Text2.StringLookup.GetString(430);
                request.ContentType = Text2.StringLookup.GetString(1052);
                if (!string.IsNullOrEmpty(Succes))
                {
                    request.Headers.Add(Text2.StringLookup.GetString(118), Succes);
                }
                // The body is built from the flat key/value array, with SaveCourseware passed in
                // as the value that may replace certain array slots.
                string body = ReturnStrByParams(arr, SaveCourseware);
                // For these five methods the generated object is wrapped once more in a fixed
                // prefix and suffix. Other methods send it as built.
                if (method == EnumApiMethod.token || method == EnumApiMethod.SMSLogin || method == EnumApiMethod.AddCourseware
                    || method == EnumApiMethod.UpdateCourseware || method == EnumApiMethod.UpdateTeacher)
                {
                    body = Text2.StringLookup.GetString(1126) + body + Text2.StringLookup.GetString(1106);
                }
                // The log records only whether the token and body were empty, as "***" or "",
                // never their contents.
                string maskedToken = string.IsNullOrEmpty(Succes) ? "" : "***";
                string maskedBody = string.IsNullOrEmpty(body) ? "" : "***";
                try
                {
                    using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                    {
                        writer.Write(body);
                        writer.Close();
                    }
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    string encoding = response.ContentEncoding;
                    if (encoding == null || encoding.Length < 1)
                    {
                        encoding = Text2.StringLookup.GetString(1112);
                    }
                    JObject json = (JObject)JsonConvert.DeserializeObject(new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encoding)).ReadToEnd());
                    response.Close();
                    result = new JsonData
                    {
                        IsSucceed = (bool)json[Text2.StringLookup.GetString(228)],
                        Message = json[Text2.StringLookup.GetString(250)].ToString(),
                        StatusCode = json[Text2.StringLookup.GetString(268)].ToString(),
                        data = json[Text2.StringLookup.GetString(292)].ToString()
                    };
                    // A failed reply or a null data field is written to the log with the method,
                    // type, flag, message and data.
                    if (!result.IsSucceed || result == null || result.data == null)
                    {
                        DrawViewLog.WriteLog(Text2.StringLookup.GetString(1160) + maskedBody + Text2.StringLookup.GetString(1224) + maskedToken + Text2.StringLookup.GetString(1280) + method.ToString() + Text2.StringLookup.GetString(1326) + apitype.ToString() + Text2.StringLookup.GetString(1390) + result.IsSucceed.ToString() + Text2.StringLookup.GetString(1462) + result.Message + Text2.StringLookup.GetString(1530) + result.data);
                        // When the failure message equals this one fixed text, Succes is cleared,
                        // so later requests from this class are sent without the header until it
                        // is set again.
                        if (result.Message == Text2.StringLookup.GetString(1662))
                        {
                            Succes = "";
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions become a failed JsonData with the exception message. This is
                    // logged in the same format, where data is empty.
                    result = new JsonData { IsSucceed = false, Message = ex.Message };
                    DrawViewLog.WriteLog(Text2.StringLookup.GetString(1160) + maskedBody + Text2.StringLookup.GetString(1224) + maskedToken + Text2.StringLookup.GetString(1280) + method.ToString() + Text2.StringLookup.GetString(1326) + apitype.ToString() + Text2.StringLookup.GetString(1390) + result.IsSucceed.ToString() + Text2.StringLookup.GetString(1462) + result.Message + Text2.StringLookup.GetString(1530) + result.data);
                }
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<GameClass> GetWebResourceList(string lang)
        {
            try
            {
                List<GameClass> list;
                // The address is a full URL from the table plus lang, not built on
                // m_serviceAddress.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Text2.StringLookup.GetString(1734) + lang);
                request.Method = Text2.StringLookup.GetString(430);
                request.ContentType = Text2.StringLookup.GetString(1052);
                if (!string.IsNullOrEmpty(Succes))
                {
                    request.Headers.Add(Text2.StringLookup.GetString(118), Succes);
                }
                // lang is also sent in a small body between fixed pieces.
                string body = Text2.StringLookup.GetString(1840) + lang + Text2.StringLookup.GetString(1106);
                try
                {
                    using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                    {
                        writer.Write(body);
                        writer.Close();
                    }
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    string encoding = response.ContentEncoding;
                    if (encoding == null || encoding.Length < 1)
                    {
                        encoding = Text2.StringLookup.GetString(1112);
                    }
                    JObject json = (JObject)JsonConvert.DeserializeObject(new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(encoding)).ReadToEnd());
                    response.Close();
                    // The reply is parsed with its own keys for the flag and data. Only data is
                    // used, and the JsonData itself is not returned.
                    JsonData jsonData = new JsonData
                    {
                        IsSucceed = (bool)json[Text2.StringLookup.GetString(1860)],
                        Message = json[Text2.StringLookup.GetString(170)].ToString(),
                        StatusCode = json[Text2.StringLookup.GetString(188)].ToString(),
                        data = json[Text2.StringLookup.GetString(1876)].ToString()
                    };
                    // data must hold a JSON array of GameClass. Any error in sending, parsing or
                    // converting gives a null list.
                    list = JsonConvert.DeserializeObject<List<GameClass>>(jsonData.data);
                }
                catch (Exception)
                {
                    list = null;
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Joins a flat array of alternating keys and values into one object text. Even indexes are
        /// followed by one separator and odd indexes by another, and the whole is wrapped in fixed
        /// ends. For {"a","b"} the walk gives quoted a, the even separator, quoted b, then a break
        /// at the last index, so the result is prefix + that + suffix. A null array returns null
        /// and an empty array returns "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReturnStrByParams(string[] arr, string fileDto = null)
        {
            string result = string.Empty;
            if (arr != null)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    // A match writes fileDto into the caller's own array. If the match is at index
                    // 0, the new arr[1] is what gets emitted next, but a match at a later index
                    // comes after arr[1] was already written. arr[5] needs at least six elements.
                    if (arr[i] == Text2.StringLookup.GetString(1888))
                    {
                        arr[1] = fileDto;
                    }
                    if (arr[i] == Text2.StringLookup.GetString(1898))
                    {
                        arr[5] = fileDto;
                    }
                    // Elements containing either marker are appended as they are, without quoting
                    // or escaping. A null element throws at this Contains check.
                    if (arr[i].Contains(Text2.StringLookup.GetString(1916)) || arr[i].Contains(Text2.StringLookup.GetString(1936)))
                    {
                        result = result + (arr[i] ?? "");
                    }
                    else
                    {
                        // All other elements are escaped and then enclosed in the same quote entry
                        // on both sides.
                        result = result + Text2.StringLookup.GetString(1946) + EscapeJsonValue(arr[i]) + Text2.StringLookup.GetString(1946);
                    }
                    if (i % 2 == 0)
                    {
                        result += Text2.StringLookup.GetString(1952);
                    }
                    else
                    {
                        // The last odd-indexed element gets no trailing separator, which leaves
                        // the object closed cleanly.
                        if (i == arr.Length - 1)
                        {
                            break;
                        }
                        result += Text2.StringLookup.GetString(1958);
                    }
                }
                // The fixed ends are only added when something was produced.
                if (result.Length > 0)
                {
                    result = Text2.StringLookup.GetString(1964) + result + Text2.StringLookup.GetString(1106);
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// JsonConvert.ToString returns the value as a quoted JSON string literal, and removing the
        /// first and last characters keeps only the escaped contents. For example, a"b becomes
        /// "a\"b", which is trimmed to a\"b. Null stays null, which the caller's concatenation
        /// treats as empty.
        /// </summary>
        private static string EscapeJsonValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            string quoted = JsonConvert.ToString(value);
            return quoted.Substring(1, quoted.Length - 2);
        }

        /// <summary>
        /// 用户登录权限
        /// </summary>
        public static string Succes = "";
        /// <summary>
        /// Built once when the class is first initialized from CommonVariable.s_TempFilePath, so
        /// later changes to that path do not reach it. It is typed object, so the path joins call
        /// its ToString.
        /// </summary>
        private static object RootDirectory = CommonVariable.s_TempFilePath + "\\WebTemp";
        /// <summary>
        /// InvokeWebGetPost passes this as fileDto to ReturnStrByParams, where it may replace array
        /// slot 1 or 5.
        /// </summary>
        public static string SaveCourseware = "";
    }
}

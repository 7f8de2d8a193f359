/*
 * Loads a registration captcha from the token web API and shows it in the window, and prepares the
 * login data the window needs. getVerification checks for a null reply, reads an image id and a
 * base64 image string from the JSON, then builds a bitmap and sets it on the matching Image in the
 * RegisterVerification grid on the dispatcher thread. The on-screen keyboard handlers reuse the
 * login click and the captcha refresh handler. The XML-mapped classes describe previously
 * logged-in users and the list of countries and regions.
 */
using DrawView_CommonLib;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using Window = System.Windows.Window;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// 实现注册登录的功能类
    /// </summary>
    public partial class DrawViewLogin : Window
    {
        /// <summary>
        /// 获取注册页面验证码方法
        /// </summary>
        private void getVerification()
        {
            try
            {
                string code = "";
                var tempjsondata = new JsonData();
                tempjsondata = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Get, EnumApiType.Token);
                // A null reply is treated as a failed connection, so the message is shown and no
                // captcha is set.
                if (null == tempjsondata)
                {
                    // Showing the message box is queued onto the UI dispatcher so that it runs on
                    // the window's thread.
                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    });
                    return;
                }
                string tempdata = tempjsondata.data;
                JObject jObjiect = (JObject)JsonConvert.DeserializeObject(tempdata);
                // The image id is kept in RegisterImgGuid alongside the picture it belongs to.
                RegisterImgGuid = jObjiect["ImgGuid"].ToString();
                code = jObjiect["Code"].ToString();
                // Drops everything up to and including the first comma, so
                // "data:image/png;base64,AAAA" becomes "AAAA". With no comma, IndexOf gives -1,
                // the start is 0 and the whole string is kept.
                code = code.Substring(code.IndexOf(',') + 1, code.Length - (code.IndexOf(',') + 1));
                Application.Current.Dispatcher.Invoke(delegate
                {
                    Grid tempgird = ChildObject.GetChildObject<Grid>(RegisterVerification, "Grid");
                    foreach (var obj in tempgird.Children)
                    {
                        if (obj is System.Windows.Controls.Image img)
                        {
                            // Only the Image with this name receives the captcha, and any other
                            // images in the grid keep their source.
                            if (img.Name == "claimImgRegisterCodeImageId")
                            {
                                byte[] bytes = Convert.FromBase64String(code);
                                System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes);
                                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(ms);
                                ms.Close();
                                img.Source = CommonMethod.ChangeBitmapToImageSource(bitmap);
                            }
                        }

                    }
                });
            }
            catch (Exception ex)
            {
                // Missing JSON keys, invalid base64 or an unreadable image all end here, so the
                // error is logged and the shown captcha stays as it was.
                DrawViewLog.WriteLog("验证码--" + ex);
            }
        }
        /// <summary>
        /// 软键盘回车时执行登录
        /// </summary>
        private void audioKeyboardDown()
        {
            // Null sender and event arguments are passed, so the login handler must not depend on
            // them.
            BtnLogin_Click(null, null);
        }
        /// <summary>
        /// 软键盘关闭时，联网状态下刷新注册验证码
        /// </summary>
        private void audioKeyboardHidden()
        {
            // The captcha is reloaded only when a connection is detected, which avoids an extra
            // request while offline.
            if (NetCore.IsConnectedInternet())
                RegisterVerification_PreviewMouseLeftButtonDown(null, null);
        }
        /// <summary>
        /// Local data loads first, and the IP lookup runs only when online.
        /// </summary>
        private void DrawViewLoginDatas()
        {
            GetUsersOfHistory();
            GetRegions();
            CommonMethod.GetMacID();
            if(NetCore.IsConnectedInternet())
                DrawView.GetInstance().GetIP();
        }

    }
    /// <summary>
    /// 历史登录用户集合
    /// </summary>
    [XmlRoot("UsersOfHistory")]
    public class UsersOfHistory
    {
        /// <summary>
        /// 历史登录用户列表
        /// </summary>
        [XmlElement("User")]
        public List<User> Users { get; set; }
    }
    /// <summary>
    /// 历史登录用户信息
    /// </summary>
    [XmlType("User")]
    public class User
    {
        [XmlElement]
        public string Name { get; set; }
        [XmlElement]
        public string RememberPassword { get; set; }
        [XmlElement]
        public string Password { get; set; }
        [XmlElement]
        public string Number { get; set; }
        [XmlElement]
        public string Code { get; set; }
    }
    /// <summary>
    /// 国家和地区集合
    /// </summary>
    [XmlRoot("CountriesRegions")]
    public class CountriesRegions
    {
        /// <summary>
        /// 国家和地区列表
        /// </summary>
        [XmlElement("Region")]
        public List<Region> Regions { get; set; }
    }
    /// <summary>
    /// 国家或地区信息
    /// </summary>
    [XmlType("Region")]
    public class Region
    {
        [XmlElement]
        public string Country_CN { get; set; }
        [XmlElement]
        public string Country { get; set; }
        [XmlElement]
        public string Code { get; set; }
        [XmlElement]
        public string Number { get; set; }
        /// <summary>
        /// Record is an int, so XmlSerializer throws if this element's text is not a whole number.
        /// </summary>
        [XmlElement]
        public int Record { get; set; }
    }
}

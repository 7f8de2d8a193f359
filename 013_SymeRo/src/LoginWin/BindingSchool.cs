using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DrawView_CommonLib;
using Newtonsoft.Json;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// 学校列表窗口：opened from the profile's school entry; lists the user's school applications
    /// and their review state (the same GetApplication request the profile makes). WinClose tells
    /// the profile that the window has closed.
    /// </summary>
    public class BindingSchool : Window
    {
        /// <summary>
        /// 窗口关闭通知
        /// </summary>
        public Action WinClose;

        private readonly ListBox listSchool = new ListBox { DisplayMemberPath = "schoolName", Width = 360, Height = 300 };

        public BindingSchool()
        {
            WindowStyle = WindowStyle.ToolWindow;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            SizeToContent = SizeToContent.WidthAndHeight;
            Content = listSchool;
            Loaded += (s, e) => ReadSchools();
            Closed += (s, e) => WinClose?.Invoke();
        }

        /// <summary>
        /// 读取学校申请列表
        /// </summary>
        private void ReadSchools()
        {
            string[] body = { "schoolID", "" };
            JsonData jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetApplication, EnumApiType.Post, body);
            if (jsonData == null || !jsonData.IsSucceed || string.IsNullOrEmpty(jsonData.data))
            {
                if (jsonData != null)
                    DrawViewLog.WriteLog(jsonData.Message + "---" + jsonData.StatusCode);
                return;
            }
            listSchool.ItemsSource = JsonConvert.DeserializeObject<List<SchoolHelper>>(jsonData.data);
        }
    }
}

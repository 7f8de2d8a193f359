/*
 * Keeps a panel of launcher buttons for external programs and saves them as a JSON list of name
 * and target path in ConfigData.ini under the temp file path. The constructor reads that list and
 * builds one button per entry. A single click handler on wplList then sends each click one of
 * three ways: add a tool through a file dialog (a .lnk is resolved to its target), toggle delete
 * mode, or launch or remove a tool. Every add or delete rewrites the whole file from gslist, so
 * the list, the file and the buttons stay in step. Flag is the shared mode state: while it is
 * true, clicking a tool removes it instead of starting it.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using IWshRuntimeLibrary;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 外部工具菜单
    /// </summary>
    public partial class ExternalTools : UserControl
    {
        /// <summary>
        /// True while delete mode is on and every button's delete marker is visible; clicking a
        /// tool then removes it instead of starting it.
        /// </summary>
        bool Flag;      //删除标识
        string datapath;//数据路径
        /// <summary>
        /// In-memory copy of the saved shortcuts, written back to datapath on each change.
        /// </summary>
        List<Shortcut> gslist;

        /// <summary>
        /// 初始化外部工具菜单
        /// </summary>
        public ExternalTools()
        {
            Flag = false;
            datapath = CommonVariable.s_TempFilePath + @"Data\ConfigData.ini";
            gslist = null;
            // InitializeComponent must run first because wplList is used next; the handler sits on
            // the panel, so it also catches clicks on buttons created later.
            InitializeComponent();
            //绑定button的点击事件
            wplList.AddHandler(Button.ClickEvent, new RoutedEventHandler(TeachingCtrlHandler));
            //获取数据存储中的配置信息 进行初始化应用
            InitButton();
            // Each load clears delete mode, so the control always reopens in launch mode.
            Loaded += ExternalTools_Loaded;
        }

        private void ExternalTools_Loaded(object sender, RoutedEventArgs e)
        {
            if (Flag)
            {
                for (int i = 0; i < wplList.Children.Count; i++)
                {
                    (wplList.Children[i] as ImageButton).FlagDelete = Visibility.Hidden;
                }
                Flag = false;
            }
        }

        /// <summary>
        /// 获取数据存储中的配置信息 进行初始化应用
        /// </summary>
        private void InitButton()
        {
            string getstr = "";
            //存储数据读取
            if (System.IO.File.Exists(datapath))
            {
                getstr = System.IO.File.ReadAllText(datapath);

                // If deserialization gives null, the branch below starts an empty list.
                gslist = JsonConvert.DeserializeObject<List<Shortcut>>(getstr);
            }
            else
            {
                // On first run, creates the folder (everything before the last backslash) and an
                // empty file, so later writes have a target.
                Directory.CreateDirectory(datapath.Substring(0, datapath.LastIndexOf(@"\")));
                System.IO.File.Create(datapath).Dispose();
            }
            //实例化一个JSON信息 便于我们添加和删除
            if (gslist == null)
            {
                gslist = new List<Shortcut>();
            }
            else
            {
                if (gslist.Count > 0)
                {
                    foreach (Shortcut item in gslist)
                    {
                        // An entry whose icon can't be read gets no button but stays in gslist.
                        CreateExternalTool(item);
                    }
                }
            }
        }

        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void TeachingCtrlHandler(object sender, RoutedEventArgs e)
        {
            try
            {
                // While the scroll viewer reports a move, the click is treated as part of the drag
                // and ignored; any error from this check is swallowed and the click goes on.
                if (scrollViewer.m_IsMove)
                {
                    return;
                }
            }
            catch
            {
            }
            ImageButton button = e.Source as ImageButton;
            if (button.Name == "BtnAddExternal")
            {
                //打开一个选择文件对话框
                OpenFileDialog winOpenDialog = new OpenFileDialog();
                winOpenDialog.Filter = "快捷方式文件(*.lnk)|*.lnk|可执行文件(*.exe)|*.exe";
                bool? msgResult = winOpenDialog.ShowDialog();
                //如果返回结果是确定状态 ，则把文件的地址传入外部应用程序方法中 加载到菜单中
                if (msgResult == true)
                {
                    AddExternalTool(winOpenDialog.FileName);

                    // Adding a tool also leaves delete mode and hides all delete markers.
                    if (Flag)
                    {
                        int i = 0;
                        for (; i < wplList.Children.Count; i++)
                        {
                            (wplList.Children[i] as ImageButton).FlagDelete = Visibility.Hidden;
                        }
                        Flag = false;
                    }
                }
            }
            else if (button.Name == "BtnRemoveExternal")
            {
                // The remove button toggles delete mode, showing or hiding every button's delete
                // marker.
                if (!Flag)
                {
                    int i = 0;
                    for (; i < wplList.Children.Count; i++)
                    {
                        (wplList.Children[i] as ImageButton).FlagDelete = Visibility.Visible;
                    }
                    Flag = true;
                }
                else
                {
                    int i = 0;
                    for (; i < wplList.Children.Count; i++)
                    {
                        (wplList.Children[i] as ImageButton).FlagDelete = Visibility.Hidden;
                    }
                    Flag = false;
                }
            }
            else
            {
                //点击了其他按钮 把对应的应用程序打开
                if (!string.IsNullOrEmpty(button.targetPath))
                {
                    if (Flag)   //删除应用程序
                    {
                        // The entry is removed from gslist and the file first, then the button is
                        // removed from the panel.
                        DelteExternalList(button.targetPath);
                        wplList.Children.Remove(button);
                    }
                    else
                    {
                        // The desktop popup closes before the program starts; if Process.Start
                        // throws, its message is shown through MessageBoxEx.TimeShow on the UI
                        // dispatcher.
                        MenuToolCommand.GetInstance().ClosePopup(EnumTeachingCommand.DeskTopCommand);
                        try
                        {
                            System.Diagnostics.Process.Start(button.targetPath);
                        }
                        catch (Exception ex)
                        {
                            App.Current.Dispatcher.Invoke(() =>
                            {
                                MessageBoxEx.TimeShow(ex.Message);
                            });
                        }
                    }
                }
            }
            // Marks the click as handled so it stops at wplList.
            e.Handled = true;
        }

        /// <summary>
        ///  添加外部工具
        /// </summary>
        /// <param name="flieName"></param>
        private void AddExternalTool(string flieName)
        {
            string targetPath = flieName;

            Shortcut scut = new Shortcut();

            string name = Path.GetFileName(flieName);
            // Only a name ending in lower-case ".lnk" is treated as a shortcut, because the check
            // is case-sensitive.
            bool isLInk = flieName.EndsWith(".lnk");

            if (isLInk)
            {
                WshShell shell = new WshShell(); //Create a new WshShell Interface
                // WshShell opens the existing .lnk so its TargetPath can be read; the stored path
                // is the program, not the link.
                IWshShortcut link = (IWshShortcut)shell.CreateShortcut(flieName); //Link the interface to our shortcut`

                targetPath = link.TargetPath;
            }

            // Example: "D:\Apps\Paint.lnk" gives the name "Paint" (the text before the last dot),
            // and the link's target becomes TargetPath.
            scut.Name = name.Remove(name.LastIndexOf("."));
            scut.TargetPath = targetPath;

            // Duplicates are matched by the exact TargetPath string, so a second link to the same
            // program adds nothing.
            foreach (Shortcut item in gslist)
            {
                if (item.TargetPath == targetPath)
                {
                    return;
                }
            }

            // The entry is added to the list and panel first, then the whole list is written to
            // the file.
            gslist.Add(scut);
            CreateExternalTool(scut);
            //添加到列表中
            string s = JsonConvert.SerializeObject(gslist);
            System.IO.File.WriteAllText(datapath, s);
        }

        /// <summary>
        /// 应用程序从JSON列表中删除
        /// </summary>
        /// <param name="flieName">我们传入一个app应用的路径</param>
        private void DelteExternalList(string flieName)
        {
            string s = "";
            // Only the first entry with this path is removed; the file is rewritten even when
            // nothing matched.
            for (int i = 0; i < gslist.Count; i++)
            {
                if (gslist[i].TargetPath == flieName)
                {
                    gslist.Remove(gslist[i]);
                    break;
                }
            }

            s = JsonConvert.SerializeObject(gslist);
            System.IO.File.WriteAllText(datapath, s);
        }

        /// <summary>
        /// 应用程序绘制按钮函数
        /// </summary>
        /// <param name="scut">传入一个scut的对象</param>
        public void CreateExternalTool(Shortcut scut)
        {
            ImageButton btn = new ImageButton();
            // With an empty Name, clicks on this button reach the launch/delete branch of
            // TeachingCtrlHandler rather than the add or remove branches.
            btn.Name = "";
            btn.FontSize = 12;
            btn.Padding = new Thickness(0);
            btn.rectHeight = 40;
            btn.rectWidth = 40;
            btn.Width = 72; btn.Height = 80;
            btn.targetPath = scut.TargetPath;
            btn.FlagDelete = Visibility.Hidden;

            // If icon extraction throws or gives null, the method returns before inserting the
            // button.
            Icon icons = null;
            try
            {
                icons = Icon.ExtractAssociatedIcon(scut.TargetPath);
            }
            catch (Exception)
            {
                //如果获取失败 则返回空值 因为微信扩展程序的exe所在路径和我们在桌面创建的快捷方式 icon不一样，所以如果为无效地址时候就不进行操作。
                return;
            }
            //如果是微信的exe应用程序是没有bmp图标的 所以最方便的方法就是不绘制
            if (icons == null)
            {
                return;
            }
            // One image serves the normal, pressed, hover and enabled states.
            System.Windows.Media.ImageSource icosource = BitmapHelp.BitmapToImagesource(icons.ToBitmap());
            btn.normalSource = icosource;
            btn.pressedSource = icosource;
            btn.overSource = icosource;
            btn.enabledSource = icosource;

            btn.Template = (ControlTemplate)FindResource("MybtnTemplate");
            btn.Content = scut.Name;
            // The button goes in before the panel's last child, so that child keeps its place at
            // the end.
            wplList.Children.Insert(wplList.Children.Count - 1, btn);
        }
    }

    /// <summary>
    /// Saved form of one tool: the display name and the launched path, serialized with Newtonsoft
    /// into ConfigData.ini.
    /// </summary>
    public class Shortcut
    {
        public string Name { get; set; }
        public string TargetPath { get; set; }
    }
}

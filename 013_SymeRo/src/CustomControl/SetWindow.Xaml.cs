/*
 * Hosts a settings dialog that edits a working copy of a shared static Setting and commits it only
 * when the user confirms. The hot-key slot can be filled in two ways: by dragging one of the tool
 * buttons onto the drop grid, which stores that tool's two-character code, or by picking an
 * executable or shortcut, which stores a file path. On open, the constructor turns the stored
 * FileName back into the matching tool image or the program's icon. On confirm, the dialog applies
 * the chosen language and page background colour, writes the setting to an XML file and then
 * signals another window by its title.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.TeachingModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing;
using WshShell = IWshRuntimeLibrary.WshShell;
using Microsoft.Win32;

namespace SymeRo.CustomControl
{
    /// <summary>
    /// 双系统设置界面
    /// </summary>
    public partial class SetWindow : Window
    {
        FrameworkElement _mDraggedElement = null;

        /// <summary>
        /// Working copy edited while the dialog is open; drop and file-pick handlers write FileName
        /// here, and confirm copies it back into trueSetting.
        /// </summary>
        public static SymeRo.CustomControl.Setting setting = null;
        /// <summary>
        /// Committed setting that survives between dialog instances; each new dialog starts from a
        /// shallow copy of it, so cancelling simply leaves it untouched.
        /// </summary>
        public static Setting trueSetting = null;//初始化为返回的设置
        /// <summary>
        /// Target of the XML serialization in btnConfirm_Click; FileMode.Create there overwrites
        /// any earlier file at this path.
        /// </summary>
        public static string path = CommonVariable.S_TempFilePath + "Setting.xml";

        /// <summary>
        /// Builds the dialog from the committed setting, restores the hot-key preview, wires drag
        /// sources and restyles the colour picker.
        /// </summary>
        public SetWindow()
        {
            InitializeComponent();
            // Both static settings are created together on the first construction only, so
            // trueSetting is non-null from then on and later dialogs reuse it.
            if (setting == null)
            { 
                setting = new Setting();
                trueSetting = new Setting();
            }
            // Re-copying on every open discards any edits left in setting by a dialog that was
            // closed without confirming.
            setting = trueSetting.ShallowCopy();
            // FileName holds either a two-character tool code such as "S1" or "T3" (set by
            // Grid_Drop) or a program path (set by btnKeySelect_Click); the length picks which
            // preview to show.
            if (trueSetting.FileName != string.Empty)
            {
                // Each code maps to the same resource image whose URI the matching button handler
                // put into the drag data, so the preview after reopening looks like the one shown
                // right after the drop.
                if (trueSetting.FileName.Length == 2)
                {
                    switch (trueSetting.FileName)
                    {
                        case "S1":
                            ImageBrush brush = new ImageBrush();
                            brush.ImageSource = (ImageSource)FindResource("ProjectorLampImage");
                            recHotKey.Fill = brush;
                            break;
                        case "S2":
                            ImageBrush brush_S2 = new ImageBrush();
                            brush_S2.ImageSource = (ImageSource)FindResource("ShadeImage");
                            recHotKey.Fill = brush_S2;
                            break;
                        case "S3":
                            ImageBrush brush_S3 = new ImageBrush();
                            brush_S3.ImageSource = (ImageSource)FindResource("ClockImage");
                            recHotKey.Fill = brush_S3;
                            break;
                        case "S4":
                            ImageBrush brush_S4 = new ImageBrush();
                            brush_S4.ImageSource = (ImageSource)FindResource("ScreenshotImage");
                            recHotKey.Fill = brush_S4;
                            break;
                        case "S5":
                            ImageBrush brush_S5 = new ImageBrush();
                            brush_S5.ImageSource = (ImageSource)FindResource("RulerImage");
                            recHotKey.Fill = brush_S5;
                            break;
                        case "S6":
                            ImageBrush brush_S6 = new ImageBrush();
                            brush_S6.ImageSource = (ImageSource)FindResource("NoteImage");
                            recHotKey.Fill = brush_S6;
                            break;
                        case "S7":
                            ImageBrush brush_S7 = new ImageBrush();
                            brush_S7.ImageSource = (ImageSource)FindResource("SetSquareImage");
                            recHotKey.Fill = brush_S7;
                            break;
                        case "S8":
                            ImageBrush brush_S8 = new ImageBrush();
                            brush_S8.ImageSource = (ImageSource)FindResource("AmountSquareImage");
                            recHotKey.Fill = brush_S8;
                            break;
                        case "S9":
                            ImageBrush brush_S9 = new ImageBrush();
                            brush_S9.ImageSource = (ImageSource)FindResource("RandomImage");
                            recHotKey.Fill = brush_S9;
                            break;
                        case "T1":
                            ImageBrush brush_T1 = new ImageBrush();
                            brush_T1.ImageSource = (ImageSource)FindResource("CompassesImage");
                            recHotKey.Fill = brush_T1;
                            break;
                        case "T2":
                            ImageBrush brush_T2 = new ImageBrush();
                            brush_T2.ImageSource = (ImageSource)FindResource("TwoSplitScreenImage");
                            recHotKey.Fill = brush_T2;
                            break;
                        case "T3":
                            ImageBrush brush_T3 = new ImageBrush();
                            brush_T3.ImageSource = (ImageSource)FindResource("QuickVoteImage");
                            recHotKey.Fill = brush_T3;
                            break;
                    }
                }
                else if (trueSetting.FileName.Length > 2)
                {
                    // A path longer than two characters is shown as the program's own icon instead
                    // of the tool rectangle; GetIcon yields null when the file no longer exists,
                    // leaving the image empty.
                    recHotKey.Visibility = Visibility.Collapsed;
                    imgIcon.Source = GetIcon(trueSetting.FileName);
                    imgIcon.Visibility = Visibility.Visible;
                }

            }



            // The final true registers the handler for events already marked handled, so the drag
            // starts even though the button processes the left-button press itself.
            BtnProjectorLamp.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.BtnProjectorLamp_MouseLeftButtonDown), true);
            BtnShade.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.BtnShade_MouseLeftButtonDown), true);
            BtnClock.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.BtnClock_MouseLeftButtonDown), true);
            BtnScreenshot.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.BtnScreenshot_MouseLeftButtonDown), true);
            BtnRuler.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.BtnRuler_MouseLeftButtonDown), true);
            BtnNote.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.BtnNote_MouseLeftButtonDown), true);
            BtnSetSquare.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.BtnSetSquare_MouseLeftButtonDown), true);
            BtnAmountSquare.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.BtnAmountSquare_MouseLeftButtonDown), true);
            BtnRandom.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.BtnRandom_MouseLeftButtonDown), true);
            BtnCompasses.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.BtnCompasses_MouseLeftButtonDown), true);
            BtnQuickVote.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.BtnQuickVote_MouseLeftButtonDown), true);

            // The colour picker is reshaped for this dialog: recBg becomes the preview swatch of
            // the chosen background colour, and its Fill is what btnConfirm_Click saves.
            cbFillColors.BrushEvent += standColorChangedHandle;
            cbFillColors.SetControlStyle(128.00);
            cbFillColors.border.Height = 32d;
            cbFillColors.recBg.Width = 50d;

            cbFillColors.recBg.Height = 20d;
            cbFillColors.recBg.Margin = new Thickness(4d, 0d, 50d, 0d);
            // The swatch starts from the current page colour string; BrushConverter parses a
            // "#AARRGGBB" or named colour, and the brush's ToString at confirm gives back the same
            // hex form.
            cbFillColors.recBg.Fill = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString(CommonVariable.Page_Bgm_Color);

            this.cbFillColors.color_none.Visibility = Visibility.Collapsed;
            this.cbFillColors.borderPath.Background = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#FF8CB5FF");
            // The picker's default click handler is swapped for its alternative one and the hover
            // handlers are removed, so the expander keeps the fixed background set above instead
            // of reacting to the mouse.
            cbFillColors.borderPath.MouseLeftButtonDown -= cbFillColors.borderPath_MouseLeftButtonDown;
            cbFillColors.borderPath.MouseLeftButtonDown += cbFillColors.borderPath_MouseLeftButtonDown2;
            cbFillColors.borderPath.MouseEnter -= cbFillColors.borderPath_MouseEnter;
            cbFillColors.borderPath.MouseLeave -= cbFillColors.borderPath_MouseLeave;
            cbFillColors.innerPath.Fill = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#1281ff");
        }
        /// <summary>
        /// Closes without saving and clears the main menu's flag that marks the settings dialog as
        /// open.
        /// </summary>
        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            ExcuteMenuCommand.GetInstance().mainMenu.IsSetActivate = false;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left button is down, so the pressed-state check
            // keeps it from being called in any other state.
            if (e.ButtonState == MouseButtonState.Pressed)//鼠标按下
            {
                this.DragMove();//拖动窗口1
            }
        }

        private void standColorChangedHandle(System.Windows.Media.Brush brush)
        {

        }

        private void btnReset_Default_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Window_close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing here drops the edits in setting; trueSetting keeps its last confirmed values
            // and the next dialog copies from it again.
            this.Close();
            ExcuteMenuCommand.GetInstance().mainMenu.IsSetActivate = false;
        }

        /// <summary>
        /// 确认按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
   
            // The language is found by exact match of the combo box text against each language
            // header, so the displayed text must equal one of the configured headers.
            string text = this.cmbLanguage.Text;
            LanguageData languageData = Enumerable.FirstOrDefault<LanguageData>(DrawView.GetInstance().drawViewConfig.allLanguages, o => o.header == text);
            DrawView.GetInstance().drawViewConfig.curLanguage = languageData;
            string headerHref = languageData.headerHref;
            string languageId = languageData.languageId;
            // Replacing the first merged dictionary swaps the string and image resources for the
            // whole application, so language resources must sit at index 0; DynamicResource
            // references refresh at once.
            System.Windows.Application.Current.Resources.MergedDictionaries[0] = new System.Windows.ResourceDictionary()
            {
                Source = new Uri(headerHref, UriKind.RelativeOrAbsolute)
            };
            // The language id is stored in the config as well as in memory, so the choice also
            // applies to later runs.
            CommonMethod.SetConfigValue("LanguageId", languageId);
            if (TeachingCommand.fullScreenWin != null)
                TeachingCommand.fullScreenWin.teachingPageSet.subjectBg.Children.Add(new SlideFillSet(3, 2, 0));
            // The pen's image name is read after the dictionary swap, so it comes from the newly
            // chosen language's resources.
            if (TeachingToolCommand.GetInstance().m_teachingTool != null)
                TeachingToolCommand.GetInstance().m_teachingTool.pens.penContent = this.FindResource("line_img.png").ToString();
            CommonVariable.s_languageId = languageId;
            // Only the zh-CN layout shows BtnAncient; other languages hide it and move BtnCircuit
            // into row 0, column 4, and switching back to zh-CN restores row 2, column 0.
            if (languageId != "zh-CN")
            {
                if (TeachingCommand.fullScreenWin != null)
                {
                    TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnAncient.Visibility = Visibility.Collapsed;
                    System.Windows.Controls.Grid.SetRow(TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnCircuit, 0);
                    System.Windows.Controls.Grid.SetColumn(TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnCircuit, 4);
                }
            }
            else if (TeachingCommand.fullScreenWin != null)
            {
                TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnAncient.Visibility = Visibility.Visible;
                System.Windows.Controls.Grid.SetRow(TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnCircuit, 2);
                System.Windows.Controls.Grid.SetColumn(TeachingCommand.fullScreenWin.menuTool.LectureKit.Discipline.BtnCircuit, 0);
            }
            // The dialog is closed before the colour and XML work below; the saving steps still
            // run because the handler keeps executing after Close returns.
            this.Close();
            ExcuteMenuCommand.GetInstance().mainMenu.IsSetActivate = false;

            // The swatch colour is written both to the working setting and to the shared
            // CommonVariable, so the rest of the program sees the new page colour without reading
            // the file.
            setting.Page_Bgm_Color = CommonVariable.Page_Bgm_Color = this.cbFillColors.recBg.Fill.ToString();
            // This is the commit point: the next dialog and the serialized file both reflect the
            // edited copy from here on.
            trueSetting = setting.ShallowCopy();

            ///---流程：
            ///先生成XML文件，然后再发送消息
            ///写XML文件
            try
            {
                // The temp folder is created on demand because the FileStream below cannot create
                // a missing directory.
                if (!Directory.Exists(CommonVariable.S_TempFilePath))
                {
                    Directory.CreateDirectory(CommonVariable.S_TempFilePath);
                }

                XmlSerializer xml = new XmlSerializer(setting.GetType());
                // FileMode.Create truncates an existing file, so the XML always holds just the
                // latest setting.
                using (Stream fs = new FileStream(path, FileMode.Create))
                {
                    xml.Serialize(fs, setting);
                    fs.Close();
                    fs.Dispose();
                }
                // The short pause sits between writing the file and signalling the other window,
                // so the file is complete on disk before that window is told about it.
                System.Threading.Thread.Sleep(300);
                //发送消息
                int windowHandle = Communication.FindWindow(null, "默认界面版DrawView（新版）");//父窗口

                // FindWindow returns 0 when no top-level window has that exact title, in which
                // case the XML is written but no message is sent.
                if (windowHandle != 0)
                {
                    // SendMessage is synchronous, so the confirm handler waits here until the
                    // receiving window has processed the message.
                    Communication.SendMessage(new IntPtr(windowHandle), 6074u, IntPtr.Zero, IntPtr.Zero);//发送消息
                }
            }
            catch (Exception ex)
            {
                // Any I/O, serialization or messaging failure is only logged; the dialog still
                // closes and the in-memory setting stays committed.
                DrawViewLog.WriteLog(ex.Message);
            }
            this.Close();
            ExcuteMenuCommand.GetInstance().mainMenu.IsSetActivate = false;
        }
        /// <summary>
        ///选择应用程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnKeySelect_Click(object sender, RoutedEventArgs e)
        {
            // Only .exe and .lnk files are offered; a chosen shortcut is resolved to its target so
            // that FileName always names the program itself.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "可执行程序(.exe .lnk)|*.exe;*.lnk";
            if (openFileDialog.ShowDialog() == true)
            {
                //是否快捷方式
                if (openFileDialog.FileName.EndsWith(".lnk"))
                {
                    // 声明一个脚本对象
                    WshShell shell = new WshShell();
                    //读取桌面快捷方式
                    IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(openFileDialog.FileName);
                    // TargetPath comes from the shortcut file through the Windows Script Host COM
                    // object; EndsWith here is case-sensitive, so a name ending in ".LNK" takes
                    // the else branch and is stored as the shortcut path.
                    setting.FileName = shortcut.TargetPath;
                }
                else
                {
                    setting.FileName = openFileDialog.FileName;
                }
                // Picking a program switches the preview from the tool rectangle to the program's
                // icon, the same state the constructor restores for paths longer than two
                // characters.
                imgIcon.Source = GetIcon(setting.FileName);
                imgIcon.Visibility = Visibility.Visible;
                recHotKey.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 获取应用程序图标
        /// </summary>
        /// <param name="fileName">程序全名（路径）</param>
        /// <returns>图标文件</returns>
        public static ImageSource GetIcon(string fileName)
        {
            // Returns the icon associated with the file as a WPF image, or null when the path does
            // not exist, including for a null or empty path.
            if (File.Exists(fileName))
            {
                Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(fileName);
                // The icon handle is converted to a BitmapSource over its full width and height,
                // with no resizing.
                ImageSource imageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle,
                    new Int32Rect(0, 0, icon.Width, icon.Height),
                    BitmapSizeOptions.FromEmptyOptions());
                return imageSource;
            }
            return null;
        }
        /// <summary>
        /// Highlights the drop border only for string data, which is what every tool button's drag
        /// handler supplies; other data is refused.
        /// </summary>
        private void Grid_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(System.Windows.DataFormats.StringFormat))
            {

                // The four stops run yellow at 0, red at 0.25, blue at 0.75 and lime green at 1
                // along the default diagonal of the brush.
                System.Windows.Media.LinearGradientBrush brush = new System.Windows.Media.LinearGradientBrush();
                System.Windows.Media.GradientStopCollection collection = new System.Windows.Media.GradientStopCollection();
                System.Windows.Media.GradientStop stop1 = new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Yellow, 0.0);
                System.Windows.Media.GradientStop stop2 = new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Red, 0.25);
                System.Windows.Media.GradientStop stop3 = new System.Windows.Media.GradientStop(System.Windows.Media.Colors.Blue, 0.75);
                System.Windows.Media.GradientStop stop4 = new System.Windows.Media.GradientStop(System.Windows.Media.Colors.LimeGreen, 1);
                collection.Add(stop1);
                collection.Add(stop2);
                collection.Add(stop3);
                collection.Add(stop4);
                brush.GradientStops = collection;
                this.rectBorder.BorderBrush = brush;

            }
            else
            {
                // Setting Effects to None shows the no-drop cursor for non-string data, so
                // Grid_Drop is not raised for it.
                e.Effects = System.Windows.DragDropEffects.None;
            }
        }

        private void grid_DragLeave(object sender, System.Windows.DragEventArgs e)
        {
            // Removes the highlight added in Grid_DragEnter when the drag leaves without dropping.
            this.rectBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent); ;
        }

        private void Grid_DragOver(object sender, System.Windows.DragEventArgs e)
        {

        }


        private void Grid_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // The preview is switched back to tool-rectangle mode before the data is checked, so
            // even a drop that is rejected below leaves the program icon hidden.
            if (this.imgIcon.Visibility == System.Windows.Visibility.Visible)
            {
                this.imgIcon.Visibility = Visibility.Collapsed;
            }
            if (this.recHotKey.Visibility == System.Windows.Visibility.Collapsed)
            {
                this.recHotKey.Visibility = Visibility.Visible;
            }
            // The drag highlight is cleared here because DragLeave is not raised when the drop
            // completes.
            this.rectBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
            if (e.Data.GetDataPresent(System.Windows.DataFormats.StringFormat))
            {
                string dragContent = (string)e.Data.GetData(System.Windows.DataFormats.StringFormat);
                // The last two characters of the dragged string are the tool code (for example
                // "S1" or "T3") appended by the button handlers; the rest is the image URI. A
                // string of two characters or fewer is ignored.
                if (dragContent == null || dragContent.Length <= 2)
                {
                    return;
                }
                string hotCmdKey = dragContent.Substring(dragContent.Length - 2);
                dragContent = dragContent.Substring(0, dragContent.Length - 2);
                System.Windows.Media.ImageSourceConverter converter = new System.Windows.Media.ImageSourceConverter();
                System.Windows.Media.ImageSource imgSource;
                try
                {
                    // A remainder that is not a valid image URI ends the drop without changing
                    // setting.FileName or the rectangle fill.
                    imgSource = (System.Windows.Media.ImageSource)converter.ConvertFrom(dragContent);
                }
                catch (Exception)
                {
                    return;
                }
                // The code is stored only after the image loads, so FileName and the visible
                // preview stay in step.
                setting.FileName = hotCmdKey;

                //图片加载到矩形镂空
                System.Windows.Media.ImageBrush brush = new System.Windows.Media.ImageBrush();
                brush.ImageSource = imgSource;
                recHotKey.Fill = brush;
            }
        }

        /// <summary>
        /// Starts a copy drag whose string is the button's image URI followed by "S1"; Grid_Drop
        /// splits the last two characters back off as the tool code.
        /// </summary>
        private void BtnProjectorLamp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            _mDraggedElement = button;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                // DoDragDrop blocks until the drop completes or is cancelled; if normalSource is
                // null, its ToString call throws before any drag begins.
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "S1", DragDropEffects.Copy);
            }
        }
        /// <summary>
        /// Same pattern as the projector lamp handler with code "S2"; each button handler differs
        /// only in the two-character code it appends.
        /// </summary>
        private void BtnShade_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "S2", DragDropEffects.Copy);
            }
        }
        private void BtnClock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "S3", DragDropEffects.Copy);
            }
        }
        private void BtnScreenshot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            ImageButton button = sender as ImageButton;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "S4", DragDropEffects.Copy);
            }
        }
        private void BtnRuler_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "S5", DragDropEffects.Copy);
            }
        }
        private void BtnNote_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "S6", DragDropEffects.Copy);
            }
        }
        private void BtnSetSquare_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "S7", DragDropEffects.Copy);
            }
        }
        private void BtnAmountSquare_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "S8", DragDropEffects.Copy);
            }
        }
        private void BtnRandom_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "S9", DragDropEffects.Copy);
            }
        }
        /// <summary>
        /// The "T" codes follow the same two-character layout as the "S" codes, so Grid_Drop and
        /// the constructor's switch handle both alike.
        /// </summary>
        private void BtnCompasses_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "T1", DragDropEffects.Copy);
            }
        }
        /// <summary>
        /// Appends "T2", which the constructor maps to the two-split-screen image when reopening.
        /// </summary>
        private void BtnTwoSplitScreen_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "T2", DragDropEffects.Copy);
            }
        }
        /// <summary>
        /// Appends "T3", which the constructor maps to the quick-vote image when reopening.
        /// </summary>
        private void BtnQuickVote_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ImageButton button = sender as ImageButton;
            if (button != null && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDrop.DoDragDrop(button, button.normalSource.ToString() + "T3", DragDropEffects.Copy);
            }
        }
    }
}

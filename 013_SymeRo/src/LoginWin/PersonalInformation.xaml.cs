/*
 * Runs a topmost window where a teacher views and edits a profile (display name, portrait, grade,
 * subject and school) and submits it to the server. The constructor fills the grade, subject and
 * school pick lists from web calls in ReadProvinces. On Loaded the window does one of three
 * things: it shows a read-only view, it switches to editing while reloading schools, or it waits
 * for the user record before filling the form. Picking a portrait uploads it at once and keeps the
 * returned address in a static field. Accomplish_Click later sends that address with the chosen
 * grade and subject codes, writes the user to UserInfo.json and follows with a school-binding
 * request. The state is shared through the DrawView singleton's user object and flags, and worker
 * threads here hand their server work back to the UI thread through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Web.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Xml;
using DrawView_CommonLib;
using DrawView_UIResource;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SymeRo.LoginWin
{
    /// <summary>
    ///  个人信息管理
    /// </summary>
    public partial class PersonalInformation : Window
    {

        #region 变量

        /// <summary>
        /// Backing field for ContentSource. The constructor starts it at the bundled default image
        /// path, and the loaded portrait address replaces it later.
        /// </summary>
        private string _contentSource;
        private string tempDir;
        /// <summary>
        /// Portrait source for the avatar. BtnImage gets this window as its DataContext before the
        /// property is assigned, so bindings inside that button can read it.
        /// </summary>
        public string ContentSource
        {
            get { return _contentSource; }
            set { _contentSource = value; }
        }
        /// <summary>
        /// Subject entries built from the Courses call. Accomplish_Click turns the subject combo's
        /// text back into an id by matching Name against this list.
        /// </summary>
        List<discipline> discip = new List<discipline>();
        /// <summary>
        /// Grade entries built from the Schools call, used the same way for the grade combo.
        /// </summary>
        List<discipline> discip2 = new List<discipline>();
        //头像地址
        private static string uploadingImge = "";
        //本地选择的头像路径
        private static string openImgaddress = "";
        /// <summary>
        /// The school-binding window. It is reused and brought forward for as long as isActivate
        /// stays true.
        /// </summary>
        private BindingSchool bin;
        /// <summary>
        /// True while the binding window is open. The WinClose callback resets it so that the next
        /// click creates a new window.
        /// </summary>
        private bool isActivate;
        /// <summary>
        /// Set by the caller before the window loads. When it is true and the user already has a
        /// CreateUser value, the form opens in read-only mode.
        /// </summary>
        public bool _pRepeat = false;
        /// <summary>
        /// School code from the previous Accomplish_Click. The user's SchoolName is overwritten
        /// only when the selected school differs from this value.
        /// </summary>
        private string againType = null;
        /// <summary>
        /// Set when a file is picked and cleared only after its upload succeeds. It stays true when
        /// the file is too large or the upload fails, and that makes Accomplish_Click ask for
        /// confirmation.
        /// </summary>
        private bool _isImage = false;
        /// <summary>
        /// Static, so it is looked up once when the type is first used, and the resource key must
        /// already be in the application resources at that point.
        /// </summary>
        private static string NetworkConnectionFailed = Application.Current.FindResource("int_networkConnectionFailed").ToString();
        #endregion 变量

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public PersonalInformation()
        {
            // The default portrait path is set before anything loads, so the avatar has a source
            // even if no user portrait is ever applied.
            _contentSource = AppDomain.CurrentDomain.BaseDirectory + @"Skin\Image\advertising1.png";
            //临时文件夹
            tempDir = CommonVariable.s_TempFilePath + @"WpsTemp\";
            // Must run before Init, because ReadProvinces assigns item sources to the combo boxes
            // that this call creates.
            InitializeComponent();
            //获取学校
            Topmost = true;
            // Called from the UI thread, Init's dispatcher Invoke runs ReadProvinces inline, so
            // the constructor waits on up to four web requests.
            Init();
            // With cloud resources hidden, ReadProvinces leaves all three combo lists without
            // items. This block hides the grade, subject and school display text and blanks the
            // combo watermarks.
            if (!DrawView.GetInstance().IsShowCloudResource)
            {
                TextGrade.Visibility = Visibility.Collapsed;
                Textline.Visibility = Visibility.Collapsed;
                TextSchool.Visibility = Visibility.Collapsed;
                CBGrade.WaterMark = "" ;
                CbSubject.WaterMark = "";
                CbSchool.WaterMark = "";
            }
            this.Loaded += PersonalInformation_Loaded;
        }
        #endregion 构造函数

        #region 事件
        /// <summary>
        /// Does anything only in courseware mode. A user with a CreateUser value gets either the
        /// read-only view (_pRepeat) or the edit view with a school reload; a user without one goes
        /// through ObtainUserInfo.
        /// </summary>
        private void PersonalInformation_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (DrawView.GetInstance().m_Is_Courseware)
                {
                    if (!string.IsNullOrEmpty(DrawView.GetInstance().user.CreateUser))
                    {
                        if(_pRepeat )
                        {
                            TextSchool.Text = DrawView.GetInstance().user.SchoolName;
                            // The refresh button retemp and its icon img, used to query the
                            // binding status, are shown only while the user has no school name.
                            if (!string.IsNullOrEmpty(TextSchool.Text))
                            {
                                retemp.Visibility = Visibility.Hidden;
                                img.Visibility = Visibility.Hidden;
                            }
                            else
                            {
                                retemp.Visibility = Visibility.Visible;
                                img.Visibility = Visibility.Visible;
                            }
                            GirdSee.Visibility = Visibility.Visible;
                            GirdEait.Visibility = Visibility.Collapsed;
                            UserName.IsEnabled = false;
                            UpaterBtn.Visibility = Visibility.Collapsed;
                            BtnImage.IsEnabled = false;
                            BtnImage.DataContext = this;
                            // ContentSource and uploadingImge both take the stored portrait, so
                            // saving without picking a new image resends the existing address.
                            ContentSource = DrawView.GetInstance().user.Portrait;
                            //头像地址
                            uploadingImge = DrawView.GetInstance().user.Portrait;
                            //非学科选择器
                            ComBox();
                        }
                        else
                        {
                            //非当前用户
                            Thread t = new Thread(PersonalInformationNoTitleJudgment);
                            // The worker only hands PersonalInformationNoTitleDispatcher back to
                            // the UI thread, so that school request runs after this handler
                            // returns, and the edit area set up below is visible first.
                            t.Start();
                            {
                                //隐藏展示区
                                GirdSee.Visibility = Visibility.Collapsed;
                                //显示编辑区
                                GirdEait.Visibility = Visibility.Visible;
                                //修改启用
                                UserName.IsEnabled = true;
                                //头像选择
                                UpaterBtn.Visibility = Visibility.Visible;
                                //头像选择
                                BtnImage.IsEnabled = true;
                                //非学科选择器
                                ComBox();
                            }
                        }
                    }
                    else
                    {
                        // No CreateUser yet means the profile has not been fetched, so
                        // ObtainUserInfo gets it before the form is filled.
                        ObtainUserInfo();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while setting up the view is only logged, and the window keeps
                // whatever state the XAML and earlier steps left.
                DrawViewLog.WriteLog(ex.Message);
            }
        }
        /// <summary>
        /// 获取用户信息
        /// </summary>
        public void ObtainUserInfo()
        {
            // With no CreateUser, DrawView is asked to fetch the profile and a worker waits for
            // IsUserLogin before filling the form. Otherwise the fill is queued on the dispatcher
            // right away.
            if (string.IsNullOrEmpty(DrawView.GetInstance().user.CreateUser))
            {
                DrawView.GetInstance().ObtainUserInfo();
                Thread p = new Thread(PersonalInformationTitleJudgment);
                p.Start();
            }
            else
            {
                // BeginInvoke queues the fill instead of running it, so it happens after the
                // current handler has finished.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    PersonalInformationTitle();
                }));
            }
            BtnImage.DataContext = this;
            // Both flags are cleared after the wait thread starts.
            // PersonalInformationTitleJudgment keeps checking until IsUserLogin reads true again.
            DrawView.GetInstance().IsUserLogin = false;
            DrawView.GetInstance().IsUserType = false;
        }
        /// <summary>
        /// 显示用户名，并选中用户的学科、年级、学校
        /// </summary>
        private void ComBox()
        {
            // An empty teacher name is shown as the int_other resource text rather than left
            // blank.
            if (string.IsNullOrEmpty(DrawView.GetInstance().user.TeacherName))
            {
                string default_name = Application.Current.FindResource("int_other").ToString();
                UserName.Text = default_name;
            }            
            else
            {
                UserName.Text = DrawView.GetInstance().user.TeacherName;
            }
            // Item sources stay null when cloud resources are hidden or a list request failed; the
            // loops are then skipped and the combos keep their watermarks. Each match compares the
            // user's SubjectID string with IdentificationId, which ReadProvinces builds from the
            // numeric id; for example, SubjectID "3" matches the entry built from SubjectID 3.
            if (CbSubject.ItemsSource != null)
            foreach (discipline tinfo in CbSubject.ItemsSource)
            {
                if (DrawView.GetInstance().user.SubjectID == tinfo.IdentificationId)
                {
                    Textline.Text = tinfo.Name;
                    CbSubject.Text = tinfo.Name;

                }
            }
            if (CBGrade.ItemsSource != null)
            foreach (discipline tinfo in CBGrade.ItemsSource)
            {
                if (DrawView.GetInstance().user.GradeID == tinfo.IdentificationId)
                {
                    TextGrade.Text = tinfo.Name;
                    // The matched grade name is also copied to DrawView's AncientGrade.
                    DrawView.GetInstance().AncientGrade = tinfo.Name;
                    CBGrade.Text = tinfo.Name;
                }
            }
            // Schools are matched by name, not by id, against the user's SchoolName.
            if (CbSchool.ItemsSource != null)
            foreach (SchoolList tinfo in CbSchool.ItemsSource)
            {
                if (DrawView.GetInstance().user.SchoolName == tinfo.SchoolName)
                {
                    TextSchool.Text = tinfo.SchoolName;
                    CbSchool.Text = tinfo.SchoolName;
                }
            }
        }
        #endregion 事件

        #region 其他方法

        /// <summary>
        /// Callback from the binding window when it closes, letting the next click open a fresh
        /// one.
        /// </summary>
        private void WinClose()
        {
            isActivate = false;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            try
            {
                // Run through Invoke on the constructor's UI thread, so the call completes before
                // this returns. The catch rethrows, so any failure escapes the constructor.
                Application.Current.Dispatcher.Invoke(ReadProvinces);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// 补全账号输入框文字
        /// </summary>
        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Handled is set so that the routed mouse event stops bubbling to parent handlers.
            UserName.Style = (Style)this.FindResource("Iboard_account2");
            e.Handled = true;
        }
        /// <summary>
        /// 选择头像
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog file = new System.Windows.Forms.OpenFileDialog();
            file.Filter = "图片文件(*.BMP;*.JPG;*.GIF;*.PNG;*.ICO;*.ICON;*.JPEG;*.TIF;*.TIFF)|*.jpg;*.gif;*.png;*.ico;*.icon;*.jpeg;*.tif;*.tiff"; 
            file.FilterIndex = 1;
            file.RestoreDirectory = true;
            if (file.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _isImage = true;
                // GetFileSize gives bytes, rounded up to whole kilobytes and compared with 2048
                // KB. For example, 3,000,000 bytes gives 2930 KB and is rejected, while 1,500,000
                // bytes gives 1465 KB and goes on to upload.
                double imgSizeB = GetFileSize(file.FileName);
                imgSizeB = Math.Ceiling(imgSizeB / 1024);
                // On rejection _isImage stays true, so a later Accomplish_Click will ask for
                // confirmation.
                if (imgSizeB > 2 * 1024.0)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        string maxSize = Application.Current.FindResource("int_maxSizeExceeded").ToString();
                        MessageBoxEx.TimeShow(maxSize);
                    });
                }
                else
                {
                    // Finds the template part named _grid inside BtnImage and its Image named
                    // GoogleImage. openImgaddress is updated only when that image is found.
                    Grid gd = ChildObject.GetChildObject<Grid>(BtnImage, "_grid");
                    foreach (object element in gd.Children)
                    {
                        if (element is Image)
                        {
                            Image GoogleImage = element as Image;
                            if (GoogleImage.Name == "GoogleImage")
                            {
                                GoogleImage.Source = CommonMethod.GetBitmapImageByPath(file.FileName);
                                //图片的名称
                                openImgaddress = file.FileName;
                            }
                        }
                    }
                  
                    // The server gets the extension without its dot and in lower case; for
                    // example, ".JPG" becomes "jpg".
                    string imgPortrait = System.IO.Path.GetExtension(openImgaddress);
                    imgPortrait = imgPortrait.TrimStart('.');
                    imgPortrait = imgPortrait.ToLower();
                    JsonData jsonData_UpdaterImg = new JsonData();
                    // The upload runs straight away in the click handler, before the profile is
                    // saved.
                    jsonData_UpdaterImg = CommonHttpWebRequest.InvokePicturePost(openImgaddress, imgPortrait, EnumUpload.Courseware);
                    // A null response is treated as a network failure, and the earlier preview
                    // change stays in place.
                    if (jsonData_UpdaterImg == null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        });
                        return;
                    }
                    bool succeed_UpdaterImg = jsonData_UpdaterImg.IsSucceed;
                    if (!succeed_UpdaterImg)
                    {
                        // The dictionary maps server status codes to resource keys. The first key
                        // equal to StatusCode gives the message shown, and a code with no entry
                        // shows nothing.
                        Dictionary<string, string> dic = DrawView.GetInstance().InterfaceCode(EnumApiMethod.UpDateFile_Courseware);

                        if (dic.Count != 0)
                        {
                            foreach (KeyValuePair<string, string> item1 in dic)
                            {
                                if (jsonData_UpdaterImg.StatusCode == item1.Key)
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        MessageBoxEx.TimeShow(FindResource(item1.Value).ToString());
                                    });
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        //返回图片地址
                        uploadingImge = jsonData_UpdaterImg.data;
                        // The address returned by the server is kept for Accomplish_Click.
                        // Clearing _isImage marks the picked image as uploaded, so no warning is
                        // shown on save.
                        _isImage = false;
                    }
                }
            }
        }
        /// <summary>
        /// 补全账号输入框文字
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Switches the account box back to the Iboard_account1 style.
            UserName.Style = (Style)this.FindResource("Iboard_account1");
        }

        /// <summary>
        /// Returns 0 for a path that does not exist, so such a path passes the 2 MB size check.
        /// </summary>
        public static long GetFileSize(string sFullName)
        {
            long lSize = 0;
            if (File.Exists(sFullName))
                lSize = new FileInfo(sFullName).Length;
            return lSize;
        }
        /// <summary>
        ///  学校列表
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Keeps a single binding window: the first click creates and shows it, and later
            // clicks only activate it until WinClose fires.
            if (!isActivate)
            {
                bin = new BindingSchool();
                bin.WinClose += new Action(WinClose);
                bin.Topmost = true;
                isActivate = true;
                bin.Show();
            }
            else
            {
                bin.Activate();
            }
        }
        /// <summary>
        /// 关闭提示
        /// </summary>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing resets CourseManager's m_isActivate and reopens course management. Outside
            // courseware mode it passes true, and in courseware mode it passes false.
            Close();
            SymeRo.CourseMana.CourseManager.GetInstance().m_isActivate = false;
            if (!DrawView.GetInstance().m_Is_Courseware)
            {
                SymeRo.CourseMana.CourseManager.GetInstance().CourseManagment(true);
            }
            else
            {
                SymeRo.CourseMana.CourseManager.GetInstance().CourseManagment(false);
            }
            DrawView.GetInstance().m_Islogin = true;
        }
        /// <summary>
        /// 修改完成
        /// </summary>
        private void Accomplish_Click(object sender, RoutedEventArgs e)
        {
            // A picked image that was not uploaded triggers a warning. OK continues the save, and
            // any other answer aborts it.
            if (_isImage)
            {
                MsgBoxDialogResult para_result1 = MessageBoxEx.Show(Application.Current.FindResource("int_modifyErrorTips").ToString(), "", MsgType.warn);
                if (para_result1 == MsgBoxDialogResult.OK)
                {

                }
                else
                {
                    return;
                }
            }

            //年级代码
            string gradeCode2 = "";
            //学科代码
            string subjectCode2 = "";
            JsonData jsdata = new JsonData();


            // Grade and subject codes come from matching the combo text against Name in discip and
            // discip2. For example, subject text equal to an entry's Name yields that entry's
            // IdentificationId. The loops are skipped only when both texts are null.
            if (CbSubject.Text != null || CBGrade.Text != null)
            {
                foreach (discipline i in discip)
                {
                    if (CbSubject.Text == i.Name)
                    {
                        subjectCode2 = i.IdentificationId;

                    }
                }
                foreach (discipline i in discip2)
                {
                    if (CBGrade.Text == i.Name)
                    {
                        gradeCode2 = i.IdentificationId;
                    }
                }
            }
            #region 没有数据的情况保持初始状态！
            // No match for the grade, and likewise for the subject further down, falls back to the
            // code "1".
            if (string.IsNullOrEmpty(gradeCode2))
            {
                gradeCode2 = "1";
            }
            // With no portrait address yet, the bundled default image is uploaded first. A null
            // response aborts with a network message; an unsuccessful one aborts with no message.
            if (string.IsNullOrEmpty(uploadingImge))
            {
                // Here the extension is only stripped of its dot, not lower-cased.
                string imgPortrait = System.IO.Path.GetExtension(AppDomain.CurrentDomain.BaseDirectory + @"Skin\Image\advertising1.png");
                imgPortrait = imgPortrait.TrimStart('.');
                JsonData jsonData_UpdaterImg = new JsonData();
                jsonData_UpdaterImg = CommonHttpWebRequest.InvokePicturePost(AppDomain.CurrentDomain.BaseDirectory + @"Skin\Image\advertising1.png", imgPortrait, EnumUpload.Courseware);
                if (jsonData_UpdaterImg == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    });
                    return;
                }
                bool succeed_UpdaterImg = jsonData_UpdaterImg.IsSucceed;
                if (!succeed_UpdaterImg)
                {
                    return;
                }
                else
                {
                    uploadingImge = jsonData_UpdaterImg.data;
                }
            }
            if (string.IsNullOrEmpty(subjectCode2))
            {
                subjectCode2 = "1";
            }
            #endregion
            string SchoolCode2 = "";
            string SchoolName2 = "";
            // The school code is the selected item's SchoolId. With nothing selected it is the
            // first item's id, and "" for an empty list. It stays "" when the combo has no item
            // source.
            if (CbSchool.ItemsSource != null)
            {
                //学校
                if (CbSchool.SelectedItem == null)
                {
                    SchoolCode2 = CbSchool.Items.Count > 0 ? (CbSchool.Items[0] as SchoolList).SchoolId.ToString() : "";
                }
                else
                {
                    SchoolCode2 = (CbSchool.SelectedItem as SchoolList).SchoolId.ToString();
                    // The user's school name is replaced only when the selected code differs from
                    // the code used in the previous save.
                    if (againType != SchoolCode2)
                    {
                        if (DrawView.GetInstance().user != null)
                            DrawView.GetInstance().user.SchoolName = (CbSchool.SelectedItem as SchoolList).SchoolName;
                    }
                    againType = SchoolCode2;
                    SchoolName2 = (CbSchool.SelectedItem as SchoolList).SchoolName.ToString();
                }

            }
            // Request body laid out as names followed by their values: portrait address, display
            // name, grade code and subject code. The school code is sent separately after a
            // successful save.
            string[] body = { "TBID", uploadingImge, "TeacherTitle", UserName.Text, "GradeID", gradeCode2, "SubjectID", subjectCode2 };

            jsdata = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Authentication, EnumApiType.Post, body);
            // A null response means the request failed before any server answer, so the window
            // stays open for another try.
            if (jsdata == null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                });
                return;
            }
            bool succeed = jsdata.IsSucceed;
            // The server's status code is turned into a localized message through the same
            // code-to-resource dictionary used for uploads.
            if (!succeed)
            {
                Dictionary<string, string> dic = DrawView.GetInstance().InterfaceCode(EnumApiMethod.Authentication);

                if (dic.Count != 0)
                {
                    foreach (KeyValuePair<string, string> item in dic)
                    {
                        if (jsdata.StatusCode == item.Key)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                            });
                            break;
                        }
                    }
                }
            }
            else
            {
                // On success the window closes first, then the submitted values are copied into
                // the shared user object.
                this.Close();
                if (DrawView.GetInstance().user != null)
                {
                    DrawView.GetInstance().user.TeacherName = UserName.Text;
                    DrawView.GetInstance().user.Portrait = uploadingImge;
                    DrawView.GetInstance().user.GradeID = gradeCode2;
                    DrawView.GetInstance().user.SubjectID = subjectCode2;
                }
                // The user is serialized to JSON and read back as a generic object. UserInfo.json
                // under s_TempFilePath is overwritten only when that read gives a non-null object.
                string json = JsonConvert.SerializeObject(DrawView.GetInstance().user);
                JsonSerializer Serializer = new JsonSerializer();
                TextReader tr = new StringReader(json);
                JsonTextReader jtr = new JsonTextReader(tr);
                object obj = Serializer.Deserialize(jtr);
                if (obj != null)
                {
                    StringWriter stringWriter = new StringWriter();
                    JsonTextWriter jsonWriter = new JsonTextWriter(stringWriter)
                    {
                        Formatting = Newtonsoft.Json.Formatting.Indented,
                        Indentation = 4,
                        IndentChar = ' '
                    };
                    Serializer.Serialize(jsonWriter, obj);
                    File.WriteAllText(CommonVariable.s_TempFilePath + @"\UserInfo.json", "");
                    File.WriteAllText(CommonVariable.s_TempFilePath + @"\UserInfo.json", json);
                }
                // Unlike BtnClose_Click, this path passes false outside courseware mode and true
                // in courseware mode.
                SymeRo.CourseMana.CourseManager.GetInstance().m_isActivate = false;
                DrawView.GetInstance().m_Islogin = true;
                if (!DrawView.GetInstance().m_Is_Courseware)
                {
                    SymeRo.CourseMana.CourseManager.GetInstance().CourseManagment(false);
                }
                else
                {
                    SymeRo.CourseMana.CourseManager.GetInstance().CourseManagment(true);
                }
                DrawView.GetInstance().m_Islogin = true;
                // With no user object, the steps stop here, after the file write and the
                // navigation.
                if (DrawView.GetInstance().user == null)
                {
                    return;
                }
                // When cloud resources are hidden the school name is cleared, so the binding
                // request below is skipped.
                if (!DrawView.GetInstance().IsShowCloudResource)
                {
                    DrawView.GetInstance().user.SchoolName = string.Empty;
                }
                // A school name triggers an ApplySchool request. The code is re-read from the
                // current selection; with no selection, the fallback chosen earlier is kept.
                if (!string.IsNullOrEmpty(DrawView.GetInstance().user.SchoolName))
                {
                    JsonData JsonDataSchool = new JsonData();
                    if (CbSchool.SelectedItem != null)
                    {
                        SchoolCode2 = (CbSchool.SelectedItem as SchoolList).SchoolId.ToString();
                    }
                    string[] bodyGetApplication = { "schoolID", SchoolCode2 };
                    JsonDataSchool = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.ApplySchool, EnumApiType.Post, bodyGetApplication);
                    if (JsonDataSchool == null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        });
                        return;
                    }
                    bool mosule = JsonDataSchool.IsSucceed;

                    // The whole failure report runs in one dispatcher call, which logs the message
                    // and code and shows the text for the first matching status code.
                    if (!mosule)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            Dictionary<string, string> dic = DrawView.GetInstance().InterfaceCode(EnumApiMethod.ApplySchool);

                            if (dic.Count != 0)
                            {
                                foreach (KeyValuePair<string, string> item in dic)
                                {
                                    if (JsonDataSchool.StatusCode == item.Key)
                                    {
                                        DrawViewLog.WriteLog(JsonDataSchool.Message + "---" + 
                                            JsonDataSchool.StatusCode);
                                        MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                        break;
                                    }
                                }
                            }
                        });
                    }
                }
            }
        }
        /// <summary>
        /// 拖拽窗体
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button press starts the window drag.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        /// <summary>
        ///  账户框离开，如果为空则补全
        /// </summary>
        private void UserName_MouseLeave(object sender, MouseEventArgs e)
        {
            // An empty name box is filled with a fixed placeholder text when the pointer leaves
            // it, so the name is never sent empty from here.
            TextBox textBox = sender as TextBox;
            if (string.IsNullOrEmpty(textBox.Text))
            {
                textBox.Text = "未知";
            }

        }
        /// <summary>
        /// 编辑
        /// </summary>
        private void EaitBtn_Click(object sender, RoutedEventArgs e)
        {
            //隐藏展示区
            GirdSee.Visibility = Visibility.Collapsed;
            //显示编辑区
            GirdEait.Visibility = Visibility.Visible;
            //修改启用
            UserName.IsEnabled = true;
            //头像选择
            UpaterBtn.Visibility = Visibility.Visible;
            BtnImage.IsEnabled = true;
            // In the edit view, a user who already has a school cannot change it, so the school
            // combo is disabled.
            if (!string.IsNullOrEmpty(DrawView.GetInstance().user.CreateUser))
            {
                if (!string.IsNullOrEmpty(DrawView.GetInstance().user.SchoolName))
                {//有学校
                    CbSchool.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// 查询学校绑定申请状态
        /// </summary>
        private void retemp_Click(object sender, RoutedEventArgs e)
        {
            // Starts the rotation storyboard and queries the binding status on a worker thread.
            // ReloadedDispatcher begins the same storyboard again on most of its exit paths.
            img.BeginStoryboard((System.Windows.Media.Animation.Storyboard)this.Resources["STRotateExpansion"]);
            Thread t = new Thread(Reloaded);
            t.Start();
        }
        /// <summary>
        /// 修改用户名
        /// </summary>
        private void UpaterBtn_Click(object sender, RoutedEventArgs e)
        {
            // Applies the same Iboard_account2 style as clicking the account text, and stops the
            // event from bubbling.
            UserName.Style = (Style)this.FindResource("Iboard_account2");
            e.Handled = true;
        }

        #endregion

        #region 线程执行（要在UI线程上执行）
        /// <summary>
        /// 非当前用户修改获取数据！
        /// </summary>
        private void PersonalInformationNoTitleJudgment()
        {
            // Invoke makes the worker wait while the UI thread runs the school request, so the
            // network call itself runs on the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(PersonalInformationNoTitleDispatcher));
        }
        /// <summary>
        /// 非当前用户修改获取数据！
        /// </summary>
        private void PersonalInformationNoTitleDispatcher()
        {
            JsonData jsonData_GetApplication = new JsonData();
            // The school list is requested with an empty schoolID value.
            string[] bodyGetApplication = { "schoolID", "" };
            jsonData_GetApplication = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetApplication, EnumApiType.Post, bodyGetApplication);
            if (jsonData_GetApplication == null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                });
                return;
            }
            bool succeed_GetApplication = jsonData_GetApplication.IsSucceed;
            // Unlike the other requests, a failure here shows the generic int_data message instead
            // of looking up the status code.
            if (!succeed_GetApplication)
            {
                string School_SetError = Application.Current.FindResource("int_data").ToString();
                DrawViewLog.WriteLog(jsonData_GetApplication.Message + "---" + jsonData_GetApplication.StatusCode);

                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxEx.TimeShow(School_SetError);
                });
                return;
            }
            else
            {
                // Each SchoolHelper becomes a SchoolList entry, with its Id used as the SchoolId
                // and its schoolName as the display name.
                List<SchoolHelper> Schools_GetApplication = JsonConvert.DeserializeObject<List<SchoolHelper>>(jsonData_GetApplication.data);
                List<SchoolList> slist = new List<SchoolList>();
                foreach (var school1 in Schools_GetApplication)
                {
                    SchoolList list = new SchoolList();
                    list.Id++;
                    list.SchoolId = school1.Id;
                    list.SchoolName = school1.schoolName;
                    slist.Add(list);
                }
                // The list is assigned whatever the IsShowCloudResource setting, unlike the same
                // list in ReadProvinces.
                CbSchool.ItemsSource = slist;
                CbSchool.DisplayMemberPath = "SchoolName";
                CbSchool.SelectedValuePath = "SchoolId";
            }
        }


        /// <summary>
        /// 当前用户修改获取判断！
        /// </summary>
        private void PersonalInformationTitleJudgment()
        {
            // The inner while acts as a single check: the first time IsUserLogin reads true, the
            // fill is queued and both loops end. Until then the outer loop checks the flag
            // repeatedly on this worker thread.
            bool i = true;
            while (i)
            {
                while (DrawView.GetInstance().IsUserLogin)
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(PersonalInformationTitle));
                    //获取到个人信息时跳出循环
                    i = false;
                    break;
                }
            }
        }
        /// <summary>
        /// 当前用户修改！
        /// </summary>
        private void PersonalInformationTitle()
        {
            // Searches the UserGrid part inside BtnImage's template. In each StackPanel only the
            // first TextBlock is checked, because the inner loop breaks after the first TextBlock
            // whatever its name.
            Grid grid = ChildObject.GetChildObject<Grid>(BtnImage, "UserGrid");
            foreach (object element in grid.Children)
            {
                if (element is StackPanel)
                {
                    StackPanel panel1 = element as StackPanel;
                    foreach (object item in panel1.Children)
                    {
                        if (item is TextBlock)
                        {
                            TextBlock textblock1 = item as TextBlock;

                            if (textblock1.Name == "ShowUserName")
                            {
                                textblock1.Text = DrawView.GetInstance().user.TeacherName;
                            }
                            break;
                        }
                    }
                }
            }
            BtnImage.DataContext = this;
            ContentSource = DrawView.GetInstance().user.Portrait;
            // The avatar shows Portrait, but the address kept for saving comes from HeadAddress.
            uploadingImge = DrawView.GetInstance().user.HeadAddress;
            //非学科选择器
            ComBox();
        }
        /// <summary>
        /// 读取年级、学科、学校列表
        /// </summary>
        private void ReadProvinces()
        {
            // Makes three kinds of request in order: grades, subjects, then schools. A null
            // response at any step stops the rest. A failed grade request also stops the rest, and
            // a failed subject request skips the school request because that request is nested in
            // the subject success branch.
            JsonData jsonData_Schools = new JsonData();
            string[] bodySchools = { "" };
            jsonData_Schools = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Schools, EnumApiType.Get, bodySchools);
            if (jsonData_Schools == null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                });
                return;
            }
            bool succeed_Schools = jsonData_Schools.IsSucceed;
            if (!succeed_Schools)
            {
                Dictionary<string, string> dic = DrawView.GetInstance().InterfaceCode(EnumApiMethod.Schools);

                if (dic.Count != 0)
                {
                    foreach (KeyValuePair<string, string> item in dic)
                    {
                        if (jsonData_Schools.StatusCode == item.Key)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                            });
                            break;
                        }
                    }
                }
                DrawViewLog.WriteLog(jsonData_Schools.Message + "---" + 
                    jsonData_Schools.StatusCode);
                return;
            }
            else
            {
                // Each grade becomes an entry whose LineID is one less than its id, used only for
                // ordering. For example, GradeID 7 gives LineID 6 and IdentificationId "7".
                List<SchoolCurrency> sendSchool = JsonConvert.DeserializeObject<List<SchoolCurrency>>(jsonData_Schools.data);
                foreach (var item in sendSchool)
                {
                    discipline school = new discipline
                    {
                        LineID = item.GradeID - 1,
                        IdentificationId = (item.GradeID).ToString(),
                        Name = item.GradeName
                    };
                    discip2.Add(school);
                }
                // discip2 is filled even when the combo gets no items, so Accomplish_Click can
                // still map grade text to a code.
                if (DrawView.GetInstance().IsShowCloudResource)
                {
                    CBGrade.ItemsSource = discip2.OrderBy(o => o.LineID);
                }
                CBGrade.DisplayMemberPath = "Name";
                CBGrade.SelectedValuePath = "IdentificationId";
            }
            #region 学科
            JsonData jsonData_Courses = new JsonData();
            // Subjects are requested with EnumApiType.Current and a body holding a single empty
            // string.
            jsonData_Courses = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.Courses, EnumApiType.Current, new string[] { "" });
            if (jsonData_Courses == null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                });
                return;
            }
            bool succeed_Courses = jsonData_Courses.IsSucceed;
            if (!succeed_Courses)
            {
                Dictionary<string, string> dic = DrawView.GetInstance().InterfaceCode(EnumApiMethod.Courses);

                if (dic.Count != 0)
                {
                    foreach (KeyValuePair<string, string> item in dic)
                    {
                        if (jsonData_Courses.StatusCode == item.Key)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                            });
                            break;
                        }
                    }
                }
                DrawViewLog.WriteLog(jsonData_Courses.Message + "---" + 
                    jsonData_Courses.StatusCode);

            }
            else
            {
                // Subjects are mapped the same way as grades: the id is the subject id as text,
                // and LineID is the id minus one.
                List<SubjectHerper> Subject_Courses = JsonConvert.DeserializeObject<List<SubjectHerper>>(jsonData_Courses.data);
                foreach (var item in Subject_Courses)
                {
                    discipline courseD = new discipline
                    {
                        IdentificationId = (item.SubjectID).ToString(),
                        LineID = item.SubjectID - 1,
                        Name = item.CourseName
                    };
                    discip.Add(courseD);
                }
                if (DrawView.GetInstance().IsShowCloudResource)
                {
                    CbSubject.ItemsSource = discip.OrderBy(o => o.LineID);
                }
                CbSubject.DisplayMemberPath = "Name";
                CbSubject.SelectedValuePath = "IdentificationId";
                #endregion 学科
                // The school list is fetched only after both the grade and the subject requests
                // have succeeded.
                JsonData jsonData_GetApplication = new JsonData();
                string[] bodyGetApplication = { "schoolID", "" };
                jsonData_GetApplication = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetApplication, EnumApiType.Post, bodyGetApplication);
                if (jsonData_GetApplication == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    });
                    return;
                }
                bool succeed_GetApplication = jsonData_GetApplication.IsSucceed;
                if (!succeed_GetApplication)
                {
                    Dictionary<string, string> dic = DrawView.GetInstance().InterfaceCode(EnumApiMethod.GetApplication);

                    if (dic.Count != 0)
                    {
                        foreach (KeyValuePair<string, string> item in dic)
                        {
                            if (jsonData_GetApplication.StatusCode == item.Key)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                });
                                break;
                            }
                        }
                    }
                    DrawViewLog.WriteLog(jsonData_GetApplication.Message + 
                        "---" + jsonData_GetApplication.StatusCode);
                }
                else
                {
                    //学校
                    List<SchoolHelper> Schools_GetApplication = JsonConvert.DeserializeObject<List<SchoolHelper>>(jsonData_GetApplication.data);
                    List<SchoolList> slist = new List<SchoolList>();
                    // The first school keeps SchoolList's default Id, and later ones get k - 1:
                    // the second gets 1, the third 2.
                    int k = 0;
                    foreach (var item in Schools_GetApplication)
                    {
                        k++;
                        SchoolList list = new SchoolList();
                        if (k != 1)
                        {
                            list.Id = k - 1;
                        }
                        list.SchoolId = item.Id;
                        list.SchoolName = item.schoolName;
                        slist.Add(list);
                    }
                    // As with grades and subjects, the school combo gets its items only when cloud
                    // resources are shown.
                    if (DrawView.GetInstance().IsShowCloudResource)
                    {
                        CbSchool.ItemsSource = slist;
                    }
                    CbSchool.DisplayMemberPath = "SchoolName";
                    CbSchool.SelectedValuePath = "SchoolId";
                }
            }
        }
        /// <summary>
        /// 查询学校绑定申请状态
        /// </summary>
        private void Reloaded()
        {
            // Hands the binding-status query back to the UI thread and waits for it, so the
            // request and the UI updates run there.
            Application.Current.Dispatcher.Invoke(new Action(ReloadedDispatcher));
        }
        /// <summary>
        /// 查询学校绑定申请状态
        /// </summary>
        private void ReloadedDispatcher()
        {
            JsonData JsonData = new JsonData();
            // The activation query is posted with no body.
            JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.AccountActivation, EnumApiType.Post, null);
            if (JsonData == null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    // The storyboard started in retemp_Click is begun again on this failure path.
                    img.BeginStoryboard((System.Windows.Media.Animation.Storyboard)this.Resources["STRotateExpansion"]);
                });
                return;
            }

            var succeed = JsonData.IsSucceed;
            if (!succeed)
            {
                // Runs on the UI thread already, so the inner Invoke calls below run inline. Only
                // a status code with an entry in the dictionary is logged and shown.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Dictionary<string, string> dic = DrawView.GetInstance().InterfaceCode(EnumApiMethod.AccountActivation);

                    if (dic.Count != 0)
                    {
                        foreach (KeyValuePair<string, string> item in dic)
                        {
                            if (JsonData.StatusCode == item.Key)
                            {
                                img.BeginStoryboard((System.Windows.Media.Animation.Storyboard)this.Resources["STRotateExpansion"]);
                                DrawViewLog.WriteLog(JsonData.Message + "---" + JsonData.StatusCode);
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                });
                                break;
                            }
                        }
                    }
                });
            }
            else
            {
                //申请获取
                JObject Application = (JObject)JsonConvert.DeserializeObject(JsonData.data);
                // This local variable is named Application and hides the WPF type, which is why
                // the switch below writes System.Windows.Application in full.
                if (Application == null)
                {
                    img.BeginStoryboard((System.Windows.Media.Animation.Storyboard)this.Resources["STRotateExpansion"]);
                    return;
                }

                // State 0 shows the review-incomplete text, 1 shows success and stores the bound
                // school id, 2 shows the server's Reason, and any other number changes nothing.
                // Convert.ToInt32 throws for non-numeric text.
                string deTeacher = Application["State"].ToString();
                switch (Convert.ToInt32(deTeacher))
                {
                    case 0:
                        TextSchool.Text = System.Windows.Application.Current.FindResource("int_reviewIncomplete").ToString();
                        break;
                    case 1:
                        TextSchool.Text = System.Windows.Application.Current.FindResource("int_successfulReview").ToString();
                        // An approved binding stores BindingSchoolID on the in-memory user and in
                        // UserInfo.json.
                        if (DrawView.GetInstance().user != null)
                            DrawView.GetInstance().user.SchoolID = Application["BindingSchoolID"].ToString();

                        //重新写入本地
                        string jsonStr = "";

                        // A missing file is created empty first, so the read that follows cannot
                        // fail on a missing path.
                        if (!File.Exists(CommonVariable.s_TempFilePath + @"\UserInfo.json"))
                        {
                            File.Create(CommonVariable.s_TempFilePath + @"\UserInfo.json").Dispose();
                        }

                        jsonStr = File.ReadAllText(CommonVariable.s_TempFilePath + @"\UserInfo.json");
                        // An empty or null-valued file gives a null user. The serialized text
                        // "null" then reads back as null, so the obj check skips the write.
                        UsesInfo user = JsonConvert.DeserializeObject<UsesInfo>(jsonStr);
                        if (user != null)
                        {
                            user.SchoolID = Application["BindingSchoolID"].ToString();
                        }

                        string json = JsonConvert.SerializeObject(user);
                        JsonSerializer Serializer = new JsonSerializer();
                        TextReader tr = new StringReader(json);
                        JsonTextReader jtr = new JsonTextReader(tr);
                        object obj = Serializer.Deserialize(jtr);
                        if (obj != null)
                        {
                            StringWriter textWriter = new StringWriter();
                            JsonTextWriter jsonWriter = new JsonTextWriter(textWriter)
                            {
                                Formatting = Newtonsoft.Json.Formatting.Indented,
                                Indentation = 4,
                                IndentChar = ' '
                            };
                            Serializer.Serialize(jsonWriter, obj);
                            File.WriteAllText(CommonVariable.s_TempFilePath + @"\UserInfo.json", json);
                        }

                        break;
                    case 2:
                        // For a rejected binding, the server's reason text replaces the school
                        // display text.
                        TextSchool.Text = Application["Reason"].ToString();
                        break;
                    default:
                        break;
                }
                // Begins the rotation storyboard again once the status has been applied.
                img.BeginStoryboard((System.Windows.Media.Animation.Storyboard)this.Resources["STRotateExpansion"]);
            }
        }

        #endregion
    }
}

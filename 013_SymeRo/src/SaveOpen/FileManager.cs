/*
 * Saves, opens and uploads whiteboard courseware through one shared FileManager instance. Every
 * local save writes the PageManager pages as .iwb through SaveIwbFile; other extensions are
 * refused with a message or ignored. Cloud saving first posts the file and then registers
 * (SaveCourseware) or updates (UpdateCourseware) the courseware record. The ids, names, size and
 * MD5 it gets back are kept on the DrawView singleton, and UpdateCourseware reads
 * m_openFileGroupId, m_openSystemFileName and m_CoursewareName from there, so those must already
 * be set when it runs. Opening an office or .svg document switches the default printer, converts
 * the document on one thread and turns the page images into pages on a second thread; UI changes
 * from those paths go through Application.Current.Dispatcher.Invoke.
 */
using SymeRo.LoginWin;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DrawView_CommonLib;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using SymeRo.DrawViewPage;
using Microsoft.Win32;
using SymeRo.DrawViewMedia;
using Newtonsoft.Json.Linq;

namespace SymeRo.SaveOpen
{
    public class FileManager
    {
        /// <summary>
        /// A static initialiser runs when the class is first used, so Application.Current must
        /// exist by then and its resources must hold this key; FindResource throws when the key is
        /// missing.
        /// </summary>
        private static string NetworkConnectionFailed =
            (System.Windows.Application.Current.FindResource("NetworkConnectionFailed")).ToString();
        public string ParentIDFile;

        #region 单例
        private static FileManager instance = null;
        private static readonly object _lock = new object();
        private FileManager() { }      
        /// <summary>
        /// Builds the instance on first call. The second null check inside the lock stops two
        /// threads that both passed the first check from each creating an instance.
        /// </summary>
        public static FileManager GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new FileManager();
                }
            }
            return instance;
        }
        #endregion

        /// <summary>
        /// Callback run on the dispatcher when an update upload fails, so the caller can react; it
        /// may be null, hence the ?.Invoke.
        /// </summary>
        public Action _AactionUpdate;

        /// <summary>
        /// Loading window shared by the save and open paths, each of which replaces it. The
        /// OpenFile thread lambdas read this field when they run, so a later call that replaces it
        /// changes which window they close.
        /// </summary>
        private WaitLoading load;

        #region 保存文件（.iwb）
        /// <summary>
        /// Returns the full chosen path, or an empty string on cancel. FileName receives
        /// SafeFileName, the name with its extension and without its folder, and is set only when
        /// the user confirms; name pre-fills the box.
        /// </summary>
        public string SaveDialog(ref string FileName,string name)
        {

            // FilterIndex is 1-based, so 10 preselects *.iwb.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "(*.xls)|*.xls|(*.ppt)|*.ppt|(*.xlsx)|*.xlsx|(*.pptx)|*.pptx|(*.doc)|*.doc|(*.docx)|*.docx|(*.pdf)|*.pdf|(*.jpg)|*.jpg|(*.png)|*.png|(*.iwb)|*.iwb|(*.svg)|*.svg",
                FilterIndex = 10,
                FileName = name
            };
            // ShowDialog returns bool?, so comparing with true treats both false and null as a
            // cancel.
            if (saveFileDialog.ShowDialog() == true)
            {
                FileName = saveFileDialog.SafeFileName;
                return saveFileDialog.FileName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same contract as SaveDialog: full path or empty string. This filter adds bmp, gif and
        /// wmf and has no svg, and FilterIndex 1 preselects the first pair, *.xls.
        /// </summary>
        public string OpenDialog()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "(*.xls)|*.xls|(*.ppt)|*.ppt|(*.xlsx)|*.xlsx|(*.pptx)|*.pptx|(*.doc)|*.doc|(*.docx)|*.docx|(*.pdf)|*.pdf|(*.jpg)|*.jpg|(*.png)|*.png|(*.iwb)|*.iwb|(*.bmp)|*.bmp|(*.gif)|*.gif|(*.wmf)|*.wmf",
                FilterIndex = 1,
            };
            if (openFileDialog.ShowDialog() == true)
            {
                return openFileDialog.FileName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Chooses the target in order: when logged in, the stored m_openFileNameLoaclAddress with
        /// no dialog. Otherwise an existing m_OpenLocal while IsSaveLocal is false, then a
        /// generated guest name while _IsUploading is set, and the save dialog only when neither
        /// applies.
        /// </summary>
        public void SaveFile()
        {
            try
            {
                if (DrawView.GetInstance().m_Islogin)
                {
                    // The logged-in branch disables the save button, and within this method only
                    // the catch turns it back on.
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = false;
                    SaveIwbFile save = new SaveIwbFile();
                    save.SaveFile<PageNode>(PageManager.GetInstance().GetPages(), DrawView.GetInstance().m_openFileNameLoaclAddress, false);
                    DrawView.GetInstance().m_IsSaveLocal = true;
                }
                else
                {
                    string fileName = "";
                    string filepath = "";
                    // Reusing m_OpenLocal lets repeated saves of a file already saved or opened
                    // locally go to the same path without prompting.
                    if (File.Exists(DrawView.GetInstance().m_OpenLocal) && DrawView.GetInstance().IsSaveLocal == false)
                    {
                        filepath = DrawView.GetInstance().m_OpenLocal;
                    }
                    else if (DrawView.GetInstance()._IsUploading)
                    {
                        // The name has no folder, so it resolves against the process working
                        // directory. hh is the 12-hour clock with no AM/PM marker.
                        filepath = (System.Windows.Application.Current.FindResource("GuestUser")).ToString() + "_" + DateTime.Now.ToString("yyyyMMdd_hh-mm-ss") + ".iwb";

                    }
                    else
                    {
                        filepath = SaveDialog(ref fileName, DrawView.GetInstance().m_Obtain);
                        // The loading window is shown after the dialog closes, even when it was
                        // cancelled; each branch below closes it.
                        load = new WaitLoading();
                        Grid grid = ChildObject.GetChildObject<Grid>(load.grid, "gridLoading");
                        load.TextName.Text = (System.Windows.Application.Current.FindResource("GuidanceWaiting")).ToString();
                        load.Show();
                    }
                    // Only .iwb is written. Any other chosen extension closes the loading window
                    // and is reported as a failed save.
                    if (!string.IsNullOrEmpty(filepath))
                    {
                        string s = Path.GetExtension(filepath);
                        switch (s)
                        {
                            case ".iwb":
                                SaveIwbFile save = new SaveIwbFile();
                                save.SaveFile<PageNode>(PageManager.GetInstance().GetPages(), filepath, false);
                                // Recording the path and the saved flag lets the next SaveFile
                                // take the m_OpenLocal branch and write here without asking.
                                DrawView.GetInstance().m_OpenLocal = filepath;
                                DrawView.GetInstance().m_IsSave = true;
                                load?.Close();
                                break;
                            case ".xls":
                            case ".xlsx":
                            case ".doc":
                            case ".docx":
                            // The default label shares this section with the listed extensions, so
                            // every extension other than .iwb ends up here.
                            default:
                                load?.Close();
                                MessageBoxEx.TimeShow((System.Windows.Application.Current.FindResource("SaveOpen_Loacldefeated")).ToString());
                                break;
                        }
                    }
                    else
                    {
                        // Reached when the dialog was cancelled and returned an empty path.
                        load.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message text is resolved before the Invoke, and the UI work runs on the
                // dispatcher, so the catch also works when SaveFile runs off the UI thread.
                string SaveOpen_Loacldefeated = (System.Windows.Application.Current.FindResource("SaveOpen_Loacldefeated")).ToString();
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    load?.Close();
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                    MessageBoxEx.TimeShow(SaveOpen_Loacldefeated);
                }));
            }
        }

        /// <summary>
        /// Always prompts for a path and passes true as SaveIwbFile.SaveFile's last argument, where
        /// the other saves pass false. It does not set m_OpenLocal or m_IsSave, so a later SaveFile
        /// does not reuse the path chosen here.
        /// </summary>
        public void SaveFileToLoacl()
        {
            try
            {
                string name = "";
                string loacl = "";
                loacl = SaveDialog(ref name, DrawView.GetInstance().m_Obtain);
                load = new WaitLoading();
                Grid grid = ChildObject.GetChildObject<Grid>(load.grid, "gridLoading");
                load.TextName.Text = (System.Windows.Application.Current.FindResource("GuidanceWaiting")).ToString();
                // The loading window opens before the cancel check, so the empty-path branch below
                // must close it.
                load.Show();
                if (!string.IsNullOrEmpty(loacl))
                {
                    string s = Path.GetExtension(loacl);
                    switch (s)
                    {
                        case ".iwb":
                            SaveIwbFile save = new SaveIwbFile();
                            save.SaveFile<PageNode>(PageManager.GetInstance().GetPages(), loacl, true);
                            load.Close();
                            break;
                        case ".xls":
                        case ".xlsx":
                        case ".doc":
                        case ".docx":
                        default:
                            // Only .iwb is written; any other extension is reported as failed.
                            load.Close();
                            MessageBoxEx.TimeShow((System.Windows.Application.Current.FindResource("SaveOpen_Loacldefeated")).ToString());
                            break;
                    }
                }
                else
                {
                    load.Close();
                }
            }
            catch (Exception ex)
            {
                string SaveOpen_Loacldefeated = (System.Windows.Application.Current.FindResource("SaveOpen_Loacldefeated")).ToString();
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    load?.Close();
                    MessageBoxEx.TimeShow(SaveOpen_Loacldefeated);
                }));
                // The save button is re-enabled in a second dispatcher call, although this method
                // never disabled it.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                }));
            }
        }

        /// <summary>
        /// Writes to the given path with no dialog and no loading window. Only .iwb is written.
        /// .xls, .xlsx, .doc, .docx and any other extension do nothing and raise no error.
        /// </summary>
        public void SaveFile(string loacl)
        {
            try
            {
                string s = Path.GetExtension(loacl);
                switch (s)
                {
                    case ".iwb":
                        SaveIwbFile save = new SaveIwbFile();
                        save.SaveFile<PageNode>(PageManager.GetInstance().GetPages(), loacl, false);
                        break;
                    case ".xls":
                    case ".xlsx":
                        break;
                    case ".doc":
                    case ".docx":
                        break;
                }
            }
            catch (Exception ex)
            {
                // On failure the cloud-save message is shown first, and then the exception is
                // passed on to the caller.
                string SaveOpen_Clouddefeated = (System.Windows.Application.Current.FindResource("SaveOpen_Clouddefeated")).ToString();
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {

                    MessageBoxEx.TimeShow(SaveOpen_Clouddefeated);
                }));
                // A bare throw rethrows the same exception and keeps its original stack trace.
                throw;
            }
        }
        #endregion     

        /// <summary>
        /// Writes the pages now open as a new courseware document at the given path (its folder is
        /// made when missing), whatever the file's extension.
        /// </summary>
        public void AddIwbDocument(string path)
        {
            // A bare file name yields an empty folder, so nothing is created and the path stays
            // relative. CreateDirectory also creates any missing parent folders.
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            SaveIwbFile save = new SaveIwbFile();
            save.SaveFile<PageNode>(PageManager.GetInstance().GetPages(), path, false);
        }

        #region 保存课件
        /// <summary>
        /// Uploads strFileName, then renames or copies it to the server's file name and registers
        /// the courseware under CommonVariable.m_sLessonID. It keeps content_id, the system name,
        /// the size and the MD5 on DrawView, and adds the new entry to the OnlineClassware.json
        /// list passed to DrawView.ReadJson. Every early exit clears or keeps _IsUploading and
        /// re-enables the save button through the dispatcher.
        /// </summary>
        public void SaveCourseware(string strFileName, string fileName)
        {            
            // For example "D:\\T\\Lesson.iwb" gives ".iwb", then "iwb", which is sent as the
            // upload's type argument. A path without an extension gives an empty string.
            string id = Path.GetExtension(strFileName);
            id = id.TrimStart('.');

            JsonData jsonData = new JsonData();
            jsonData = CommonHttpWebRequest.InvokePicturePost(strFileName, id, EnumUpload.MainFile);
            if (jsonData == null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                }));
                return;
            }
            bool IsSucceed = jsonData.IsSucceed;
            // The response body is parsed before IsSucceed is checked, so even a failed upload
            // needs System_FileName and filemd5. A missing key yields null, and ToString on it
            // throws.
            JObject joo = (JObject)JsonConvert.DeserializeObject(jsonData.data);
            string value = joo["System_FileName"].ToString();
            string md5 = joo["filemd5"].ToString();
            DrawView.GetInstance().SystemMD5 = md5;
            string sCombine = string.Empty;
            // With value "a/b/abc.iwb", task_id ends in "abc.iwb". With strFileName
            // "D:\\T\\File\\Lesson.iwb" and fileName "Lesson", the Replace leaves "D:\\T\\File\\",
            // so sCombine becomes "D:\\T\\File\\abc.iwb". Without a slash, task_id holds value
            // alone.
            string[] task_id = value.Split('/');
            if (value.Contains('/'))
            {
                sCombine = strFileName.Replace(fileName + ".iwb", "") + task_id[task_id.Length - 1].ToString();
            }
            else
            {
                sCombine = strFileName.Replace(fileName, "") + value;
            }

            DrawView.GetInstance().m_CoursewareName = fileName;
            DrawView.GetInstance().m_openSystemFileName = task_id[task_id.Length - 1].ToString();
            // A file outside s_TempFilePath\\File is copied into the Temp folder under the server
            // name and the original is kept. One already inside is moved (renamed) in place. Both
            // File.Copy and File.Move throw when the target already exists.
            if (!strFileName.Contains(CommonVariable.s_TempFilePath + "\\File"))
            {
                sCombine = CommonVariable.s_TempFilePath + "\\Temp\\" + task_id[task_id.Length - 1].ToString();
                File.Copy(strFileName, sCombine);
            }
            else
                File.Move(strFileName, sCombine);
            // The stored address is set before IsSucceed is checked, so it points at the copied or
            // renamed file even when the upload reported failure.
            DrawView.GetInstance().m_openFileNameLoaclAddress = sCombine;
            if (!IsSucceed)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    string Create_CloudCoursewareFail = (System.Windows.Application.Current.FindResource("Create_CloudCoursewareFail")).ToString();
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageBoxEx.TimeShow(Create_CloudCoursewareFail);
                        DrawView.GetInstance()._IsUploading = false;
                        ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                    }));
                }));
                return;
            }
            // Keeps only the text before the first dot: "Lesson.v2.iwb" becomes "Lesson".
            string[] list = fileName.Split('.');
            fileName = list[0];

            // Size of the renamed or copied file in thousands of bytes, or 0 when it is absent.
            double size = GetDirectoryLength(sCombine);

            string IsActived = joo["System_FileName"].ToString(); ;
            // Key and value alternate in pairs. The formatted string is stored on
            // CommonHttpWebRequest.SaveCourseware and is not passed directly to the request below.
            string[] datas =
            {
                "file_name",
                fileName,
                "file_size",
                size.ToString(),
                "file_md5",
                IsActived,
                "File_IsActived",
                md5
            };

            CommonHttpWebRequest.SaveCourseware = StrByParamsHelper.ReturnStrByParams(datas);
            DrawView.GetInstance().m_CoursewareSize = size.ToString();

            // Registration parameters, again as key/value pairs; the "file" value is sent empty.
            string[] strActions =
            {
                "learncontentid",
                CommonVariable.m_sLessonID,
                "content_filename",
                fileName,
                "file",
                ""
            };

            jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.MainFile, EnumApiType.Teaching, strActions);
            if (jsonData == null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    DrawView.GetInstance()._IsUploading = false;
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                }));
                return;
            }

            // A reply without data resets the state but shows no message.
            if (jsonData.data == null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    DrawView.GetInstance()._IsUploading = false;
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                }));
                return;
            }
            JObject jo = (JObject)JsonConvert.DeserializeObject(jsonData.data);
            // An empty or literal null body deserialises to null. A body that is not a JSON object
            // makes the cast above throw instead.
            if (jo == null)
            {
                string Create_CloudCoursewareFail = (System.Windows.Application.Current.FindResource("Create_CloudCoursewareFail")).ToString();
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    DrawView.GetInstance()._IsUploading = false;
                    MessageBoxEx.TimeShow(Create_CloudCoursewareFail);
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                }));
                return;
            }
            string content_id = jo["content_id"].ToString();
            // The content id becomes the group id that UpdateCourseware later sends as ContentId.
            DrawView.GetInstance().m_openFileGroupId = content_id;
            // Read now but acted on only after the list update; the uploading button and
            // _IsUploading are set below whatever this flag holds.
            bool isSucceed = jsonData.IsSucceed; ;

            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading.IsEnabled = true;
            }));
            // While this is true, a not-logged-in SaveFile picks the generated guest file name
            // instead of prompting.
            DrawView.GetInstance()._IsUploading = true;
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
            }));
            // OnlineClassware.json is rewritten in memory as reversed entries, state 2 first, then state 1,
            // then the new courseware last. Entries with any other state are dropped. An empty
            // file skips this and also skips the failure message below.
            if (File.Exists(CommonVariable.s_TempFilePath + "OnlineClassware.json"))
            {
                string jsonList = "";
                jsonList = File.ReadAllText(CommonVariable.s_TempFilePath + "OnlineClassware.json");
                if (string.IsNullOrEmpty(jsonList))
                {
                    return;
                }
                List<SystemCourseware> UserCoursewareList = new List<SystemCourseware>();
                List<SystemCourseware> decline = new List<SystemCourseware>();
                List<SystemCourseware> jsondata = JsonConvert.DeserializeObject<List<SystemCourseware>>(jsonList);

                foreach (SystemCourseware lis in jsondata)
                {
                    UserCoursewareList.Add(lis);
                }
                // Example: stored order A(1), B(2), C(1), D(3) reverses to D, C, B, A, and the two
                // passes keep B, then C and A. D is dropped, and the new entry is appended after
                // them.
                UserCoursewareList.Reverse();

                foreach (SystemCourseware lis in UserCoursewareList)
                {
                    if (lis.IsActived == 2)
                    {
                        decline.Add(lis);
                    }
                }
                foreach (SystemCourseware lis in UserCoursewareList)
                {
                    if (lis.IsActived == 1)
                    {
                        decline.Add(lis);
                    }
                }
                UserCoursewareList = null;
                UserCoursewareList = decline;
                try
                {
                    SystemCourseware system = new SystemCourseware();
                    system.groupId = jo["content_id"].ToString();
                    system.name = jo["content_filename"].ToString();
                    system.time = jo["create_date"].ToString();
                    system.size = size.ToString();
                    // The explicit cast throws when File_IsActived is missing or not numeric. The
                    // catch then returns quietly, so ReadJson is not called and the failure
                    // message below is skipped.
                    system.IsActived = (int)jo["File_IsActived"];
                    system.filepath = jo["main_filepath"].ToString();
                    system.md5 = md5;
                    UserCoursewareList.Add(system);
                    DrawView.GetInstance().ReadJson(UserCoursewareList);
                }
                catch (Exception error)
                {
                    return;
                }
            }
            // Reached when the list file is missing or the list update succeeded.
            if (!isSucceed)
            {
                string Create_CloudCoursewareFail = (System.Windows.Application.Current.FindResource("Create_CloudCoursewareFail")).ToString();
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                    MessageBoxEx.TimeShow(Create_CloudCoursewareFail);
                    ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading.IsEnabled = true;
                }));
            }
        }

        /// <summary>
        /// Uploads the current file using FileMD5 as the argument that SaveCourseware fills with
        /// the extension, then updates the record named by m_openFileGroupId. Returns true only
        /// when both requests succeed; each failure shows its own message and re-enables the save
        /// button.
        /// </summary>
        public bool UpdateCourseware(string strFileName, string FileMD5)
        {
            string uploading = "";
            JsonData jsonData = new JsonData();
            jsonData = CommonHttpWebRequest.InvokePicturePost(strFileName, FileMD5,EnumUpload.UpdateFile);
            if (jsonData == null)
            {
                // A null reply from the upload shows the Upload_cloud text and runs _AactionUpdate
                // before returning false.
                uploading = (System.Windows.Application.Current.FindResource("Upload_cloud")).ToString();
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(uploading);
                    _AactionUpdate?.Invoke();
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                }));
                return false;
            }
            bool IsSucceed = jsonData.IsSucceed;

            string Cloud_error = (System.Windows.Application.Current.FindResource("Cloud_error")).ToString();
            string Cloud_succeed = (System.Windows.Application.Current.FindResource("Cloud_succeed")).ToString();
            if (!IsSucceed)
            {
                // A rejected upload is logged with its message and HTTP status before the user
                // sees Cloud_error.
                DrawViewLog.WriteLog(jsonData.Message + ",HttpResponse：" + jsonData.StatusCode);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(Cloud_error);
                    _AactionUpdate?.Invoke();
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                }));
                return false;
            }
            // The success message appears after the file upload, before the record update, so a
            // later failure follows a success notice.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                MessageBoxEx.TimeShow(Cloud_succeed);
                ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading.IsEnabled = true;
            }));

            JsonData jsonDatas = new JsonData();
            // The size is measured on strFileName itself, in thousands of bytes, and is stored on
            // DrawView before being sent.
            double size = GetDirectoryLength(strFileName);
            DrawView.GetInstance().m_CoursewareSize = size.ToString();
            string[] str =
            {
                "file_name",
                DrawView.GetInstance().m_openSystemFileName,
                "file_size",
                DrawView.GetInstance().m_CoursewareSize,
                "File_IsActived",
                FileMD5,
            };

            CommonHttpWebRequest.SaveCourseware = StrByParamsHelper.ReturnStrByParams(str);

            // Writing back the text before the first dot keeps repeated calls stable: "Lesson.iwb"
            // becomes "Lesson", and "Lesson" stays "Lesson".
            string[] result = DrawView.GetInstance().m_CoursewareName.Split('.');
            DrawView.GetInstance().m_CoursewareName = result[0];

            //更新课件
            string[] datas =
            {
                "ContentId",
                DrawView.GetInstance().m_openFileGroupId,
                "content_filename",
                DrawView.GetInstance().m_CoursewareName,
                "file",
                ""
            };

            jsonDatas = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.UpdateFile, EnumApiType.Teaching, datas);
            // IsSucceeds is already false for a null reply. The null case is tested first so that
            // it gets the network message rather than the modify-failure one.
            bool IsSucceeds = jsonDatas != null && jsonDatas.IsSucceed;
            if (jsonDatas == null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                }));
                return false;
            }
            else if (!IsSucceeds)
            {
                string Modify_CoursewareFail = (System.Windows.Application.Current.FindResource("Modify_CoursewareFail")).ToString();
                DrawViewLog.WriteLog(jsonDatas.Message + ",HttpResponse：" + jsonDatas.StatusCode);
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
               {
                   ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading.IsEnabled = true;
                   MessageBoxEx.TimeShow(Modify_CoursewareFail);
                   ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;

               }));
                return false;
            }
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
            }));
            return true;
        }

        /// <summary>
        /// Measures a single file, not a folder: File.Exists is false for a directory or a missing
        /// path, which both give 0. It divides by 1000, not 1024, so 2,500 bytes gives 2.5.
        /// </summary>
        public static double GetDirectoryLength(string dirPath)
        {
            if (!File.Exists(dirPath))
                return 0;

            FileInfo fileInfo = new FileInfo(dirPath);
            return fileInfo.Length / 1000d;
        }
        #endregion

        #region 打开文件       
        /// <summary>
        /// Handles .iwb directly through OpenIwbFile. Office files and .svg are converted to images
        /// and loaded as pages by two background threads. .pdf, .jpg, .png, .bmp, .gif, .wmf and
        /// any other extension match no case, so only m_New changes.
        /// </summary>
        public void OpenFile()
        {
            string strFileName = OpenDialog();
            if (string.IsNullOrEmpty(strFileName))
                return;
            // m_New is cleared as soon as a path is chosen, even when the extension is not handled
            // below.
            DrawView.GetInstance().m_New = false;
            if (!string.IsNullOrEmpty(strFileName))
            {
                string s = Path.GetExtension(strFileName);
                switch (s)
                {
                    case ".iwb":
                        OpenIwbFile openIw = new OpenIwbFile();
                        openIw.OpenFile(strFileName, 0, "");
                        // Clearing the stored address and the MD5 stops the logged-in branch of
                        // SaveFile from writing over the previously uploaded copy.
                        DrawView.GetInstance().m_openFileNameLoaclAddress = "";
                        DrawView.GetInstance().SystemMD5 = "";
                        break;
                    case ".xls":
                    case ".xlsx":

                    case ".doc":
                    case ".docx":
                    case ".ppt":
                    case ".pptx":
                    case ".svg":
                        try
                        {
                            load = new WaitLoading();
                            load.TextName.Text = (System.Windows.Application.Current.FindResource("JS_OpenFile")).ToString();
                            load.Topmost = true;
                            load.Show();

                            // The Document folder is emptied (or created) so that the page scan
                            // below sees only this conversion's output.
                            if (!Directory.Exists(CommonVariable.s_TempFilePath + "\\Document"))
                            {
                                Directory.CreateDirectory(CommonVariable.s_TempFilePath + "\\Document");
                            }
                            else
                            {
                                DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "\\Document", false);
                                Directory.CreateDirectory(CommonVariable.s_TempFilePath + "\\Document");
                            }
                            // The default printer must switch to the PDF printer before
                            // conversion. On failure ChangeDefaultPrinter shows its own message,
                            // and this path only closes the window.
                            if (!ChangeDefaultPrinter(CommonVariable.PDFPrinterName))
                            {
                                load.Close();
                                return;
                            }

                            bool DocSuccess = false;
                            // Converter thread; it sets DocSuccess only when DocConvert returns
                            // normally.
                            var thread = new System.Threading.Thread(() =>
                            {
                                OpenExternalResources.DocConvert(strFileName, CommonVariable.s_TempFilePath + "\\JPEG\\stdpic.jpeg");
                                DocSuccess = true;
                            });
                            thread.Start();

                            // Watcher thread that waits for DocSuccess and then builds the pages
                            // from the Document folder.
                            var thread1 = new System.Threading.Thread(() =>
                            {
                                bool Success = true;
                                while (Success)
                                {
                                    // This thread polls every 100 ms until the converter thread
                                    // sets DocSuccess. DocSuccess is a plain captured bool, not
                                    // volatile; the Sleep call makes each pass read it afresh. If
                                    // DocConvert throws, DocSuccess stays false and the outer loop
                                    // never ends.
                                    System.Threading.Thread.Sleep(100);
                                    while (DocSuccess)
                                    {
                                        DirectoryInfo direction = new DirectoryInfo(CommonVariable.s_TempFilePath + "\\Document");
                                        // An empty Document folder closes the window and stops the
                                        // watcher. Invoke runs synchronously, so Success is false
                                        // before break leaves the inner loop.
                                        if (direction.GetFiles().Length + direction.GetDirectories().Length == 0)
                                        {
                                            string fileNotExist = (System.Windows.Application.Current.FindResource("FileNotExist")).ToString();
                                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                            {
                                                load.Close();
                                                Success = false;
                                            }));
                                            break;
                                        }
                                        string[] files = Directory.GetFiles(CommonVariable.s_TempFilePath + "\\Document");
                                        Dictionary<int, string> directory = new Dictionary<int, string>();
                                        List<string> str = new List<string>();
                                        string[] s1;
                                        foreach (string name in files)
                                        {
                                            s1 = name.Split('\\');
                                            str.Add(s1[s1.Length - 1]);
                                        }

                                        // Pages are claimed from the highest number down. With
                                        // doc1.jpg, doc2.jpg and doc3.jpg, i=3 takes doc3 and i=2
                                        // takes doc2, leaving doc1 for page 1. Counting down also
                                        // lets "10" claim doc10 before a lower i could match it.
                                        for (int i = files.Length; i > 1; i--)
                                        {
                                            for (int j = 0; j < str.Count; j++)
                                            {
                                                // j stops at the names still in the pool, which
                                                // shrinks by one per claimed page. If no name
                                                // contains i, page i is left unassigned.
                                                if (str[j].Contains(i.ToString()))
                                                {
                                                    directory[i] = str[j];
                                                    str.RemoveAt(j);
                                                    break;
                                                }
                                            }
                                        }
                                        // The loop claims at most n-1 names, so at least one is
                                        // left. With two or more left, the longer of the first two
                                        // becomes page 1 and the rest are not used.
                                        if (str.Count > 1)
                                        {
                                            directory[1] = str[0].Count() > str[1].Count() ? str[0] : str[1];
                                        }
                                        else
                                            directory[1] = str[0];

                                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {
                                            PageManager.GetInstance().RemovePage();
                                        }));


                                        try
                                        {
                                            // Invoke is synchronous, so the captured loop variable
                                            // i still holds this pass's value when the page is
                                            // built. A missing page number throws
                                            // KeyNotFoundException; the catch logs it and no
                                            // further pages are added.
                                            for (int i = 1; i < directory.Count + 1; i++)
                                            {
                                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                                {

                                                    PageManager.GetInstance().AddPage();
                                                    ImageNode image = new ImageNode(CommonVariable.s_TempFilePath + "\\Document\\" + directory[i], true);
                                                    PageManager.GetInstance().InsertMedia(image);
                                                }));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            DrawViewLog.WriteLog(ex.Message);
                                        }
                                        Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {

                                            load.Close();
                                        }));
                                        // Clearing Success ends the outer polling loop, and the
                                        // Document folder is removed once the pages are built.
                                        Success = false;
                                        DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "\\Document", false);
                                        break;
                                    }
                                }
                            });
                            thread1.Start();
                        }
                        catch (Exception ex)
                        {
                            // This catch covers only the setup steps before the threads start;
                            // exceptions thrown inside either thread do not reach it.
                            DrawView.GetInstance().DeleteDir(CommonVariable.s_TempFilePath + "\\Document", false);
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                load.Close();

                            }));
                            DrawViewLog.WriteLog(ex.Message);
                        }
                        break;
                }
            }
        }
        #endregion  

        #region 缩放图片        
        /// <summary>
        /// 调整图片大小
        /// </summary>
        /// <param name="bmp">原始Bitmap</param>  
        /// <param name="newW">新的宽度</param>  
        /// <param name="newH">新的高度</param>  
        /// <returns>处理以后的图片</returns>  
        public static System.Drawing.Bitmap KiResizeImage(System.Drawing.Bitmap bmp, int newW, int newH)
        {
            // Stretches the whole source to exactly newW by newH without keeping the aspect ratio.
            // It returns null on any failure, for example a zero or negative size, which the
            // Bitmap constructor rejects. The caller owns the returned bitmap, and the source is
            // not disposed.
            try
            {
                System.Drawing.Bitmap b = new System.Drawing.Bitmap(newW, newH);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
                // 插值算法的质量  
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp, new System.Drawing.Rectangle(0, 0, newW, newH), new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.GraphicsUnit.Pixel);
                g.Dispose();
                return b;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Win32 SetDefaultPrinter from winspool.drv; it returns false on failure. SetLastError
        /// keeps the error code for Marshal.GetLastWin32Error, which is not read here.
        /// </summary>
        [DllImport("winspool.drv",
               CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool SetDefaultPrinter(String name);
        /// <summary>
        /// Changes the system-wide default printer and does not restore the previous one. On
        /// failure it shows a message on the dispatcher and returns false, so callers only need to
        /// abort.
        /// </summary>
        public static bool ChangeDefaultPrinter(string name)
        {
            //虚拟打印，切换PDF虚拟打印机
            bool success = SetDefaultPrinter(name);
            if (!success)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(@"打印服务未打开，无法转换文档，请开启打印服务");
                }));
                return false;
            }
            return true;
        }
    }
}

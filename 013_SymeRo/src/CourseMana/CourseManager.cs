/*
 * Keeps a course catalog in an XML file beside the executable, whose CourseCatalogs root holds
 * Group elements (which nest File elements) and top-level File elements, and starts new drawing
 * documents. The single shared instance reads that file into display objects, using resources
 * looked up on m_grid, so m_grid must be assigned before the catalog is read. The two save methods
 * create the file when it is missing. They then either prepend a new element with a random id or
 * rewrite the element matched by the caller's id, and XmlRemoveCourse deletes by id. The
 * m_isActivate flag is shared by CourseManagment, Preparing and NewNewTemplate to decide whether
 * the course window must be created or only activated. NewNewTemplate may save the open document,
 * then clears it and builds one new page with the chosen background and a generated file name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.DrawViewPage;
using SymeRo.LoginWin;
using SymeRo.RecoderAction;
using SymeRo.SaveOpen;
using SymeRo.TextNode;

namespace SymeRo.CourseMana
{
    public class CourseManager
    {
        /// <summary>
        /// Created lazily by GetInstance, so every caller shares the same window state, grid and
        /// flags.
        /// </summary>
        private static CourseManager instance = null;
        private static object _lock = new object();
        /// <summary>
        /// Catalog file used by the read, save and prepend methods; XmlRemoveCourse instead takes
        /// its path from the caller.
        /// </summary>
        private static string path = AppDomain.CurrentDomain.BaseDirectory + "iWhiteBoardTree.xml";
        /// <summary>
        /// Declared as object, but it is only used in string concatenation, where its ToString text
        /// forms the start of the document path.
        /// </summary>
        private static object RootDirectory = CommonVariable.s_TempFilePath + "\\DrawView";


        /// <summary>
        /// True while the course window is considered open. CourseManagment sets it, Preparing
        /// flips it, and NewNewTemplate forces it back to false.
        /// </summary>
        public bool m_isActivate;

        private WaitLoading waitLoading;

        /// <summary>
        /// Used only as a resource lookup source for image keys; it stays null until assigned from
        /// outside, and every catalog read depends on it.
        /// </summary>
        public Grid m_grid;
        public NewPrepareLessons m_Window;
        private CourseManager()
        {
            m_isActivate = false;
            m_grid = null;
        }

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both passed the outer test from each creating an
        /// instance.
        /// </summary>
        public static CourseManager GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new CourseManager();
                }
            }

            return instance;
        }

        #region 封装字段获取课表对象

        /// <summary>
        /// 用XML对象节点，来构造课表对象反回
        /// </summary>
        /// <param name="xmlNodeList"></param>
        /// <returns></returns>
        private List<CourseCatalog> GetListCourseCatalog(XmlElement xmlNodeList)
        {
            // Each child of the group element is passed through GetCourseCatalog. A child not
            // named File yields null, and that null is still added, so the list keeps one entry
            // per child element.
            List<CourseCatalog> ltCourseCatalog = new List<CourseCatalog>();
            foreach (XmlElement courseFileNode in xmlNodeList)
            {
                CourseCatalog catalog = GetCourseCatalog(courseFileNode);
                ltCourseCatalog.Add(catalog);
            }

            return ltCourseCatalog;
        }

        private CourseCatalog GetCourseCatalog(XmlElement Node)
        {
            // Only File elements produce an object; callers get null for any other element name.
            if (Node.Name != EnumCourseFileType.File.ToString())
                return null;
            CourseCatalog courseCatalog = new CourseCatalog();
            courseCatalog.id = Node.GetAttribute("id");
            courseCatalog.name = Node.GetAttribute("name");
            // The image is the string form of a resource found from m_grid, not a value stored in
            // the XML.
            courseCatalog.imgSource =
                m_grid.FindResource("course_imgSourceFalse")
                    .ToString();
            // The raw updateTime attribute text is reformatted by CommonMethod.DateFormatString
            // before display.
            courseCatalog.updateTime = CommonMethod.DateFormatString(Node.GetAttribute("updateTime"));
            if (Node.Name == EnumCourseFileType.File.ToString())
            {
                courseCatalog.fileSource = Node.GetAttribute("fileSource");
                courseCatalog.size = Node.GetAttribute("size");
            }

            return courseCatalog;
        }

        #endregion

        #region 封装生成xml文件节点

        //生给文档生成新节点（这里为级封装方法）
        /// <summary>
        /// 新增节点进来
        /// xmlDoc 文件文档 catalog 课表对象 （更新课表后Id为空采用添加新节点）
        /// </summary>
        private void XmlNodePrepend(XmlDocument xmlDoc, CourseCatalog catalog)
        {
            //获取根节点
            XmlNode xmlNode = xmlDoc.SelectSingleNode("CourseCatalogs");
            //根节点下再去创建节点
            XmlNode elmNew = xmlDoc.CreateElement(catalog.type.ToString());
            //创建新节点的字段
            XmlAttribute xmlidAtt = xmlDoc.CreateAttribute("id");
            // Ids are drawn from 1073741823 up to 2147483646, so every generated id is a ten-digit
            // decimal string; a new Random is seeded on each call.
            xmlidAtt.Value = new Random().Next(1073741823, int.MaxValue).ToString();
            XmlAttribute xmlnameAtt = xmlDoc.CreateAttribute("name");
            XmlAttribute xmlupdateTime = xmlDoc.CreateAttribute("updateTime"); //获取日期和时间（获取当前创建节点的时间）
            // Written with the current culture's default date format, which is later passed back
            // through DateFormatString on read.
            xmlupdateTime.Value = DateTime.Now.ToString();
            XmlAttribute xmlfileSource = null;
            XmlAttribute xmlsize = null;
            // New nodes always get a default name, and the name on catalog is not written here;
            // renaming happens through a later save that carries the id.
            if (catalog.type == EnumCourseFileType.Group)
            {
                xmlnameAtt.Value = "新建文件夹";
            }

            // Only File nodes carry fileSource and size, taken from the catalog object.
            if (catalog.type == EnumCourseFileType.File)
            {
                xmlnameAtt.Value = "新建课程";
                xmlfileSource = xmlDoc.CreateAttribute("fileSource");
                xmlfileSource.Value = catalog.fileSource;
                xmlsize = xmlDoc.CreateAttribute("size");
                xmlsize.Value = catalog.size;
            }

            elmNew.Attributes.Append(xmlidAtt);
            elmNew.Attributes.Append(xmlnameAtt);
            elmNew.Attributes.Append(xmlupdateTime);
            // Prepending puts the newest node first under the root, so GetCourseCatalog lists it
            // at the top. The attributes appended after insertion still land on the same element
            // before Save.
            xmlNode.PrependChild(elmNew);
            if (catalog.type == EnumCourseFileType.File)
            {
                elmNew.Attributes.Append(xmlfileSource);
                elmNew.Attributes.Append(xmlsize);
            }

            // Saves to the shared catalog path, regardless of where the document was loaded from.
            xmlDoc.Save(path);
        }

        #endregion

        #region 课程管理弹出（新建课程管理）

        /// <summary>
        /// 弹出课程管理窗口
        /// </summary>
        public void CourseManagment(bool IsLessons = false)
        {
            // The first call creates the window and subscribes Preparing to its Preparing event;
            // later calls while the flag is true only bring the existing window forward.
            if (!m_isActivate)
            {
                m_isActivate = true;
                m_Window = new NewPrepareLessons(IsLessons);
                m_Window.Preparing += new Action(this.Preparing);
                m_Window.Show();
                // Both branches reset IsDoubleClick, whether the window is new or reused.
                m_Window.IsDoubleClick = false;
            }
            else
            {
                m_Window.IsDoubleClick = false;
                m_Window.Activate();
            }
        }

        /// <summary>
        /// 授课参数设置
        /// </summary>
        public void Preparing()
        {
            // Toggled rather than set, so when the window raises Preparing after CourseManagment
            // set the flag to true, the flag returns to false and the next CourseManagment creates
            // a new window.
            m_isActivate = !m_isActivate;
            if (m_Window != null)
                m_Window.Close();
        }


        /// <summary>
        /// 获取架构树
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<object> GetCourseCatalog()
        {
            // A missing catalog file returns null rather than an empty collection, so callers must
            // handle null.
            if (File.Exists(path))
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(path);
                XmlNode node = xmlDocument.SelectSingleNode("CourseCatalogs");
                ObservableCollection<object> docCoursecollection = new ObservableCollection<object>();
                GroupCourseCatalog groupCourseCatalog = null;
                List<CourseCatalog> ltCourseCatalog = null;
                XmlNodeList nodeList = node.ChildNodes;
                // Only direct children of the root are walked. A Group becomes a
                // GroupCourseCatalog holding its nested files, a File is added directly, and other
                // element names are skipped.
                foreach (XmlElement xe in nodeList)
                {
                    if (xe == null)
                        continue;
                    if (xe.Name == EnumCourseFileType.Group.ToString())
                    {
                        ltCourseCatalog = GetListCourseCatalog(xe); //返回课程对象的集合
                        groupCourseCatalog = new GroupCourseCatalog()
                        {
                            id = xe.GetAttribute("id"),
                            groupName = xe.GetAttribute("name"),
                            imgSource = m_grid.FindResource("folderFalse").ToString(),
                            updateTime = CommonMethod.DateFormatString(xe.GetAttribute("updateTime")),
                            courseCatalog = ltCourseCatalog
                        };
                        docCoursecollection.Add(groupCourseCatalog);
                    }
                    else if (xe.Name == EnumCourseFileType.File.ToString())
                    {
                        docCoursecollection.Add(GetCourseCatalog(xe));
                    }
                }

                return docCoursecollection;
            }

            return null;
        }

        #endregion

        #region 添加和修改文件（新建文件夹保存和新建课程保存）

        /// <summary>
        /// 保存文件夹
        /// </summary>
        /// <param name="catalog">课表对象</param>
        public void SaveGroupCourseCatalog(CourseCatalog catalog)
        {
            XmlDocument xmlDoc = new XmlDocument(); //xml是文档对象和dom树结构
            // A missing file is first written with a declaration and an empty CourseCatalogs root,
            // so the prepend and lookup below always find the root.
            if (!File.Exists(path))
            {
                //指定文档类型，创建文件方法
                XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                XmlNode root = xmlDoc.CreateElement("CourseCatalogs");
                //在文件头把xml实例元素加入文档
                xmlDoc.AppendChild(root);
                //在在文档第一行加入描述的文档内容
                xmlDoc.InsertBefore(xmldecl, root);
                //保存
                xmlDoc.Save(path);
            }
            else
            {
                xmlDoc.Load(path); //有了就加载进来
            }

            // Overwrites the type on the caller's object, so the prepend creates a Group element
            // and the lookup searches Group elements.
            catalog.type = EnumCourseFileType.Group;
            // An empty or null id marks a new folder; any other id means renaming the existing
            // one.
            if (String.IsNullOrEmpty(catalog.id))
            {
                //传根节点进来，传文档进来，还有课表对象
                XmlNodePrepend(xmlDoc, catalog);
            }
            else
            {
                //课程对象
                XmlElement xmlNode =
                    (XmlElement) xmlDoc.SelectSingleNode("CourseCatalogs/" + catalog.type.ToString() + "[@id=" + "'" +
                                                         catalog.id + "'" + "]");
                xmlNode.SetAttribute("name", catalog.name);
                // A rename also refreshes updateTime to the current time in the current culture's
                // format.
                xmlNode.SetAttribute("updateTime", DateTime.Now.ToString());
                xmlDoc.Save(path);
            }
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="catalog"></param>
        public void SaveCourseCatalog(CourseCatalog catalog)
        {
            XmlDocument xmlDoc = new XmlDocument();
            if (!File.Exists(path))
            {
                //指定文档类型，创建文件方法
                XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                XmlNode root = xmlDoc.CreateElement("CourseCatalogs");
                //在文件头把xml实例元素加入文档
                xmlDoc.AppendChild(root);
                //在在文档第一行加入描述的文档内容
                xmlDoc.InsertBefore(xmldecl, root);
                //保存
                xmlDoc.Save(path);
            }
            else
            {
                xmlDoc.Load(path);
            }

            // Forced to File, so the prepend adds fileSource and size and the lookup searches
            // top-level File elements.
            catalog.type = EnumCourseFileType.File;
            if (String.IsNullOrEmpty(catalog.id)) //添加节点跳入方法
            {
                XmlNodePrepend(xmlDoc, catalog);
            }
            else
            {
                //课程对象
                XmlElement xmlNode =
                    (XmlElement) xmlDoc.SelectSingleNode("CourseCatalogs/" + catalog.type.ToString() + "[@id=" + "'" +
                                                         catalog.id + "'" + "]");
                // On update only name, updateTime and size are rewritten, and fileSource keeps its
                // stored value.
                xmlNode.SetAttribute("name", catalog.name);
                xmlNode.SetAttribute("updateTime", DateTime.Now.ToString());
                if (catalog.type == EnumCourseFileType.File)
                    xmlNode.SetAttribute("size", catalog.size);
                xmlDoc.Save(path);
            }
        }

        #endregion

        #region 删除管理

        /// <summary>
        ///  删除课程（课程删除包括文件夹，课程文件）
        /// </summary>
        /// <param name="xmlPath">要删除的xml路径</param>
        /// <param name="itemId">要删除节点Id</param>
        /// <param name="courseFileType">课表类型</param>
        public void XmlRemoveCourse(string xmlPath, string itemId, EnumCourseFileType courseFileType)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(xmlPath);
            XmlElement root = xmlDocument.DocumentElement;
            // Only top-level elements of the given type are matched. Removing a Group also removes
            // every File nested inside it, and an unknown id leaves the file untouched and
            // unsaved.
            XmlNode xmlNode = xmlDocument.SelectSingleNode("CourseCatalogs/" + courseFileType.ToString() + "[@id=" + "'" +
                                                           itemId + "'" + "]");
            if (xmlNode == null)
                return;
            XmlNode xparent = xmlNode.ParentNode;
            xparent.RemoveChild(xmlNode);
            xmlDocument.Save(xmlPath);
        }

        #endregion

        /// <summary>
        /// 新建模板
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="fileName"></param>
        public void NewNewTemplate(ThumbSeletButton btn, string fileName = "")
        {
            EnumPageBackgroundType backgroundType;
            // While IsSaveCloud is true the method only shows a message and leaves the current
            // document as it is.
            if (DrawView.GetInstance().IsSaveCloud == true)
            {
                string str = Application.Current.FindResource("NewMessage").ToString();
                MessageBox.Show(str);
            }
            else
            {
                DrawView.GetInstance().m_IsMainForm = true;
                DrawView.GetInstance().m_OpenLocal = "";
                // Clearing the flag lets CourseManagment build a fresh course window next time.
                m_isActivate = false; //授课参数设置弹窗已经关闭，允许再次打开
                if (DrawView.GetInstance().m_Islogin)
                    DrawView.GetInstance().m_New = false; //用来判断是否登陆切换新建文档需要保存，不登录
                else
                    DrawView.GetInstance().m_New = true; //用来判断是否登陆切换新建文档需要保存，1登录
                // A text box whose rich text can be undone counts as edited even when isNeedSave
                // reports no change.
                bool isRichBoxChanged = false;
                foreach (PageNode item in PageManager.GetInstance().pageList)
                {
                    foreach (var eleObj in item.cacheLayer.Children)
                    {
                        if (eleObj is TextBoxNode)
                        {
                            if (((TextBoxNode) eleObj).richTextBox.CanUndo == true)
                            {
                                isRichBoxChanged = true;
                            }
                        }
                    }
                }

                bool isEdited = ExcuteMenuCommand.GetInstance(null).isNeedSave();
                // The non-short-circuit | is harmless here because both flags are already
                // computed.
                if (isEdited | isRichBoxChanged)
                {
                    string msgDes = Application.Current.FindResource("SaveBackMessage").ToString();
                    string title = Application.Current.FindResource("SaveFileBackTitle").ToString();
                    MsgBoxDialogResult resultDialog = MessageBoxEx.Show(msgDes, title, MsgType.warn);
                    // Cancel abandons the whole new-document step; any other result saves first
                    // and then continues.
                    if (resultDialog == MsgBoxDialogResult.Cancel)
                    {
                        return;
                    }

                    foreach (PageNode item in PageManager.GetInstance().pageList)
                    {
                        foreach (var eleObj in item.cacheLayer.Children)
                        {
                            // Setting UndoLimit to 0 disables undo on edited text boxes, so they
                            // no longer report CanUndo as pending edits.
                            if (eleObj is TextBoxNode && ((TextBoxNode) eleObj).richTextBox.CanUndo == true)
                                ((TextBoxNode) eleObj).richTextBox.UndoLimit = 0;
                        }
                    }

                    if (String.IsNullOrEmpty(DrawView.GetInstance().m_openFileNameLoaclAddress))
                    {
                        DrawView.GetInstance().m_Islogin = false;
                    }

                    // Runs synchronously on the UI thread. IsCompletionSave is set before saving
                    // so the branch further down waits for completion, and a failed save still
                    // closes the loading window.
                    Application.Current.Dispatcher.Invoke(new Action(delegate()
                    {
                        try
                        {
                            waitLoading = new WaitLoading();
                            waitLoading.Show();
                            waitLoading.Topmost = true;
                            DrawView.GetInstance().IsCompletionSave = true;
                            SaveOpen.SaveIwbFile sIwbFile = new SaveIwbFile();
                            sIwbFile.SySaveFile(PageManager.GetInstance().GetPages(),
                                DrawView.GetInstance().m_openFileNameLoaclAddress);
                            waitLoading.Close();
                        }
                        catch (Exception)
                        {
                            waitLoading.Close();
                        }
                    }));
                }

                // The old pages are removed before the new page is added, so the new document
                // starts with exactly one page.
                PageManager.GetInstance().RemovePage();
                // Without a bitmap, the background is a solid brush parsed from BgColor, or white
                // when BgColor is empty.
                if ((btn.originalSource as System.Windows.Media.Imaging.BitmapImage) == null)
                {
                    System.Windows.Media.SolidColorBrush bgColor = new System.Windows.Media.SolidColorBrush(
                        System.Windows.Media.Colors.White);
                    if (!String.IsNullOrEmpty(btn.BgColor))
                    {
                        bgColor = new System.Windows.Media.SolidColorBrush(
                            (System.Windows.Media.Color) System.Windows.Media.ColorConverter.ConvertFromString(
                                btn.BgColor));
                    }

                    PageManager.GetInstance().curPageBackground = bgColor;
                    backgroundType = EnumPageBackgroundType.PureColorBg;
                }
                else
                {
                    // An image background is stored both on DrawView and as the current page
                    // background.
                    DrawView.GetInstance().m_pageBackground = PageManager.GetInstance().curPageBackground =
                        CommonMethod.BitmapImageToImageBrush(
                            btn.originalSource as System.Windows.Media.Imaging.BitmapImage);
                    backgroundType = EnumPageBackgroundType.PreImageBg;
                }

                PageManager.GetInstance().BackgroundType = backgroundType;
                PageManager.GetInstance().curBgThumbImagesource = btn.contentSource;
                PageManager.GetInstance().AddPage(EnumPageTemplate.Template1, true, false);
                PageManager.GetInstance().SetPageNodeBgType(backgroundType);
                // An empty name becomes the Untitled resource text plus today's date as yyyy-MM-dd
                // plus .ibx. A name equal to Untitled gets the same date suffix, and any other
                // name such as Lesson becomes Lesson.ibx.
                if (String.IsNullOrEmpty(fileName))
                    fileName = Application.Current.FindResource("Untitled").ToString() + "." +
                               DateTime.Now.ToString("yyyy-MM-dd") + ".ibx";
                else
                {
                    if (fileName == Application.Current.FindResource("Untitled").ToString())
                        fileName = fileName + "." + DateTime.Now.ToString("yyyy-MM-dd") + ".ibx";
                    else
                        fileName = fileName + ".ibx";
                }

                // Clearing history keeps undo from reaching actions of the discarded document.
                HistoryActionManager.GetInstance().HistoryNodeClear();

                ExcuteMenuCommand.GetInstance(null).mainMenu.tbCourseName.Text = fileName;
                // The displayed course name is copied into m_Obtain right after it is shown.
                DrawView.GetInstance().m_Obtain = ExcuteMenuCommand.GetInstance(null).mainMenu.tbCourseName.Text;
                // When a save was started above, registration must wait until the save side sets
                // IsCompletionEnforcement. Otherwise the new document is registered at once.
                if (DrawView.GetInstance().IsCompletionSave)
                {
                    Thread ti = new Thread(new ThreadStart(delegate
                    {
                        Boolean waitingForSave = true;
                        // Polls IsCompletionEnforcement continuously without sleeping; once it is
                        // true the loop ends whether or not registration runs.
                        while (waitingForSave)
                        {
                            if (DrawView.GetInstance().IsCompletionEnforcement == true)
                            {
                                if (!DrawView.GetInstance().m_Direct_login)
                                {
                                    // Registration is marshalled back to the UI thread because it
                                    // touches DrawView state from a background thread.
                                    Application.Current.Dispatcher.Invoke(new Action(delegate()
                                    {
                                        DrawView.GetInstance().m_openFileNameLoaclAddress = "";
                                        DrawView.GetInstance().m_openFileName = fileName;
                                        DrawView.GetInstance()._IsUploading = false;
                                        // The document path is RootDirectory, a fixed subfolder
                                        // and the generated file name.
                                        FileManager.GetInstance().AddIwbDocument(
                                            RootDirectory + "\\学生课程\\" +
                                            DrawView.GetInstance().m_openFileName);
                                        // Both completion flags are reset only when m_Direct_login
                                        // is false, so with a direct login they stay true after
                                        // the wait.
                                        DrawView.GetInstance().IsCompletionSave = false;
                                        DrawView.GetInstance().IsCompletionEnforcement = false;
                                    }));
                                }

                                waitingForSave = false;
                                break;
                            }
                        }
                    }));
                    ti.Start();
                }
                else
                {
                    // The no-save path registers the document with the same fields, but without
                    // touching the completion flags.
                    if (!DrawView.GetInstance().m_Direct_login)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(delegate()
                        {
                            DrawView.GetInstance().m_openFileNameLoaclAddress = "";
                            DrawView.GetInstance()._IsUploading = false;
                            DrawView.GetInstance().m_openFileName = fileName;
                            FileManager.GetInstance()
                                .AddIwbDocument(RootDirectory + "\\学生课程\\" +
                                                DrawView.GetInstance().m_openFileName);
                        }));
                    }
                }
            }
        }
    }
}

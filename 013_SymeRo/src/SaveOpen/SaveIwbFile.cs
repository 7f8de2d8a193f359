/*
 * Turns a collection of pages, each an InkCanvas of strokes and child nodes, into one XML document
 * with an svg element per page and a flat list of item entries that point at element ids. It then
 * zips the temp folder holding that XML, the page images and the copied media into the target
 * path. SaveFile builds the XML on the calling thread and leaves writing, zipping and the cloud or
 * local follow-up to a worker thread, which the timer-driven CheckConn can suspend behind a
 * prompt; SySaveFile does all of it synchronously. InitXmlPageSet must run for each page before
 * that page's elements, because it sets m_viewbox and FilePath, and m_count supplies the numeric
 * suffix of every id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using SymeRo.CustomCommand;
using SymeRo.DrawViewMedia;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewShape;
using SymeRo.DrawViewTable;
using SymeRo.LoginWin;
using SymeRo.Properties;
using SymeRo.RecoderAction;
using SymeRo.TeachingModel;
using SymeRo.TextNode;
using DrawView_CommonLib;
using System.Timers;

namespace SymeRo.SaveOpen
{
    /// <summary>
    /// One instance carries the XML under construction and its counters across calls. The save
    /// methods never reset m_count or list_image_href, so id suffixes and stored brush-image names
    /// carry over to a later save on the same instance.
    /// </summary>
    public class SaveIwbFile : ISave
    {
        /// <summary>
        /// Pages folder inside the current temp folder. InitXmlPageSet sets it for each page, and
        /// both save methods then pass it to CommonMethod.InkCanvasImageSource.
        /// </summary>
        private string FilePath;
        /// <summary>
        /// SySaveFile adds one here for each video node on every page before it writes anything; no
        /// code in this class resets it.
        /// </summary>
        private int VdieoCount = 0 , VdieoImplementOk;

        /// <summary>
        /// Worker that writes, zips and finishes a SaveFile run. CheckConn suspends it while the
        /// timeout prompt is open, ActionContinue resumes it and ActionCancel aborts it.
        /// </summary>
        private Thread tsk;
        /// <summary>
        /// 是否超时
        /// </summary>
        private bool _IsOvertime = false;
        /// <summary>
        /// 是否超时动作生成
        /// </summary>
        private bool _IsOvertimeAct = false;
        /// <summary>
        /// 保存到时生成的文件名
        /// </summary>
        string FileAddressPath = null;
        /// <summary>
        /// 继续超时
        /// </summary>
        WinOverTime winOverTime;
        /// <summary>
        /// 等待加载
        /// </summary>
        WaitLoading load;

        /// <summary>
        /// Has an empty body; all saving goes through the collection overloads below.
        /// </summary>
        public void SaveFile<T>(T Page) { }


        #region for dev file

        /// <summary>
        /// 创建文件夹路径
        /// </summary>
        private string m_selectDirectoryName = null;

        /// <summary>
        /// 创建页面文件夹
        /// </summary>
        private string m_newPageFile = null;
        /// <summary>
        /// 创建图片文件夹
        /// </summary>
        private string m_newImagesFile = null;
        /// <summary>
        /// 创建视频文件夹
        /// </summary>
        private string m_newVideoFile = null;
        /// <summary>
        /// 创建Flash文件夹
        /// </summary>
        private string m_newFlashFile = null;
        /// <summary>
        /// 创建音频文件夹
        /// </summary>
        private string m_newAudioFile = null;

        /// <summary>
        /// 笔画粗细度
        /// </summary>
        private double m_stroke_width = 0;
        /// <summary>
        /// 图片资源path
        /// </summary>
        private string m_image_href = string.Empty;
        /// <summary>
        /// 记录图片与图片保存url关系
        /// </summary>
        private Dictionary<string, string> list_image_href = new Dictionary<string, string>();
        /// <summary>
        /// 视频集合
        /// </summary>
        private Dictionary<string, string> VideoPath = new Dictionary<string, string>();


        /// <summary>
        /// Namespace of the root element and of its item entries.
        /// </summary>
        XNamespace m_iwb = "http://www.imwb.net";
        /// <summary>
        /// Namespace of each page's svg element and of every stroke, shape, text and media element
        /// inside it.
        /// </summary>
        XNamespace m_svg = "http://www.w3.org/2000/svg";
        /// <summary>
        /// Used only to qualify the href attributes of image, document, video, audio and flash
        /// elements.
        /// </summary>
        XNamespace m_xlink = "http://www.w3.org/1999/xlink";

        /// <summary>
        /// InitXmlDocment rebuilds this at the start of each save, and it is written to
        /// MediaElement_imwb.xml in the temp folder.
        /// </summary>
        XDocument m_xDoc;
        /// <summary>
        /// The iwb_series root; it receives each page's svg element and, in document order, one
        /// item entry for each saved element.
        /// </summary>
        XElement m_xRoot;
        /// <summary>
        /// The svg element of the page being written. InitXmlPageSet replaces it for every page, so
        /// each writer called afterwards appends to that page.
        /// </summary>
        XElement m_viewbox;

        /// <summary>
        /// Running suffix for element ids. Both save methods advance it once per page and once per
        /// matched non-text child, and SaveTextBoxNode advances it itself. It starts at 1 and
        /// neither save method resets it.
        /// </summary>
        private int m_count = 1;
        #endregion
        /// <summary>
        /// 保存文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="listPage"></param>
        /// <param name="FileAddress"></param>
        public void SaveFile<T>(ObservableCollection<T> listPage, string FileAddress,bool IsLoaclSave = false)
        {
            // 判断是否有临时文件夹,没有的话，就新建
            if (string.IsNullOrEmpty(DrawView.GetInstance().OpenTime))
            {
                //未获得打开文件时间  创建新的临时文件夹
                FileAddressPath = string.Format(CommonVariable.s_TempFilePath + "\\S{0:yyyyMMddHHmmsssss}\\", DateTime.Now);
            }
            else
            {
                //以打开的文件时间保存临时路径，打开文件时创建的临时文件，累计保存增加文件到临时文件夹
                string dirname = CommonVariable.s_TempFilePath + @"\";
                // Reuses the folder created when the file was opened, so files copied there
                // earlier stay and are zipped again with this save. The trailing separator matters
                // because later paths are built by plain concatenation, such as FileAddressPath +
                // "Pages\\".
                FileAddressPath = Path.Combine(dirname, DrawView.GetInstance().OpenTime + @"\");
            }
            // 创建文件夹路径


            m_selectDirectoryName = Path.GetDirectoryName(FileAddressPath);



            // 判断文件夹是否存在
            if (!Directory.Exists(m_selectDirectoryName))
            {
                // 创建文件夹
                Directory.CreateDirectory(m_selectDirectoryName);
            }

            #region 创建Xml初始化文档,视频计数，
            // Must run before the page loop: it deletes any old MediaElement_imwb.xml in the temp
            // folder and gives m_xRoot a fresh root for this save.
            InitXmlDocment();

            // Zero-based page position; it names preset background images Page_{index}.png and the
            // page's g{index} group.
            int index = 0;

            // Reset before the pages are processed, and again on the worker thread once the XML
            // has been written.
            CommonMethod.PageCode = 0;

            #endregion

            // Pages are written in collection order, each as its own svg element under the root.
            foreach (T item in listPage)
            {
                // Every item must be a PageNode: the as-cast yields null otherwise, and reading
                // cacheLayer on the next line throws.
                PageNode page = item as PageNode;

                // The page's InkCanvas supplies both the strokes and the child nodes written
                // below.
                InkCanvas SavePage = page.cacheLayer;
                // 解析目标集合的InkCanvas元素（页面信息设置）
                InitXmlPageSet(SavePage, index, page);
                // 保存图片
                CommonMethod.InkCanvasImageSource(SavePage, page.pageBackground, FilePath);

                // The page's defs id has already used the current value, so the counter moves on
                // before any element of the page takes one.
                m_count++;
                index++;

                // 轨迹元素
                string points = string.Empty;
                #region 轨迹元素
                if (SavePage.Strokes.Count > 0)
                {
                    // Each stroke becomes an svg stroke element inside this page's svg, with a
                    // matching item entry under the root.
                    foreach (Stroke stroke in SavePage.Strokes)
                    {
                        points = string.Empty;
                        foreach (var point in stroke.StylusPoints)
                        {
                            // Points are flattened to "x y x y ..." using the current culture's
                            // number format. Two points (1,2) and (3,4) give "1 2 3 4 ", and the
                            // trailing space is cut below.
                            points += string.Format("{0} {1} ", point.X, point.Y);
                        }
                        if (points.Length > 0)
                            points = points.Substring(0, points.Length - 1);

                        XElement eleStroke = new XElement(m_svg + "stroke");
                        eleStroke.Add(new XAttribute("id", ""));
                        // GetPenType must run before the width and href attributes: as side
                        // effects, it sets m_stroke_width and m_image_href for this stroke.
                        eleStroke.Add(new XAttribute("class", this.GetPenType(stroke)));
                        // The line-cap, line-join and miter-limit values are fixed literals, the
                        // same for every stroke.
                        eleStroke.Add(new XAttribute("stroke-linecap", false));
                        eleStroke.Add(new XAttribute("stroke-linejoin", true));
                        eleStroke.Add(new XAttribute("stroke-miterlimit", true));
                        eleStroke.Add(new XAttribute("width", m_stroke_width));
                        // The Color's string form, which is #AARRGGBB.
                        eleStroke.Add(new XAttribute("stroke", stroke.DrawingAttributes.Color));
                        eleStroke.Add(new XAttribute("href", m_image_href));
                        // The gradient coordinates are written empty for every stroke.
                        XElement easing = new XElement(m_svg + "linearGradient");
                        easing.Add(new XAttribute("x1", ""));
                        easing.Add(new XAttribute("y1", ""));
                        easing.Add(new XAttribute("x2", ""));
                        eleStroke.Add(easing);
                        XElement style = new XElement(m_svg + "style");
                        eleStroke.Add(style);
                        XElement desc = new XElement(m_svg + "desc");
                        // The point list goes into the d attribute of a path_data element nested
                        // in desc.
                        XElement unknown = new XElement(m_svg + "path_data");
                        unknown.Add(new XAttribute("d", points));
                        desc.Add(unknown);
                        eleStroke.Add(desc);
                        m_viewbox.Add(eleStroke);

                        // m_count does not move per stroke, so every stroke item on a page shares
                        // one source value, and the stroke element's own id stays empty.
                        XElement ElementItem = new XElement(m_iwb + "item",
                                      new XAttribute("source", "stroke" + m_count));

                        m_xRoot.Add(ElementItem);
                    }
                }
                #endregion
                // 遍历其他形状元素
                foreach (var item4 in SavePage.Children)
                {
                    // Children are matched by runtime type name against the EnumElements names. A
                    // subclass with a different name therefore falls through to the final else and
                    // is skipped.
                    if (item4.GetType().Name == EnumElements.ArrowNode.ToString())
                    {
                        SaveArrowNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.ConeNode.ToString())
                    {
                        SaveConeNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.CubeNode.ToString())
                    {
                        SaveCubeNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.CuboidNode.ToString())
                    {
                        SaveCuboidNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.CylinderNode.ToString())
                    {
                        SaveCylinderNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.DiamondNode.ToString())
                    {
                        SaveDiamondNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.EllipseNode.ToString())
                    {
                        SaveEllipseNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.ImageNode.ToString())
                    {
                        SaveImageNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.OfficefileNode.ToString())
                    {
                        // Office file and flash nodes are matched only in this method, not in
                        // SySaveFile.
                        SaveOfficeNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.LineNode.ToString())
                    {
                        SaveLineNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.ParallelogramNode.ToString())
                    {
                        SaveParallelogramNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.RectangleNode.ToString())
                    {
                        SaveRectangleNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.TextBoxNode.ToString())
                    {
                        SaveTextBoxNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.TextTableNode.ToString())
                    {
                        SaveTextTableNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.TrapezoidNode.ToString())
                    {
                        SaveTrapezoidNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.TriangleNode.ToString())
                    {
                        SaveTriangleNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.VideoNode.ToString())
                    {
                        SaveVideoNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.AudioNode.ToString())
                    {
                        SaveAudioNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.FlashNode.ToString())
                    {
                        SaveFlashNode(item4 as UIElement);
                    }
                    else
                    {
                        // Unmatched children skip the counter step, so they use up no id suffix.
                        continue;
                    }
                    // SaveTextBoxNode advances m_count itself, once for its text element and once
                    // per tspan. Every other writer relies on this step, including writers that
                    // returned early without adding anything.
                    if (item4.GetType().Name != EnumElements.TextBoxNode.ToString())
                    {
                        m_count++;
                    }
                }

            }

            // Everything after the XML is built runs on this worker. UI controls are touched only
            // through Dispatcher.Invoke, which blocks the worker until the UI thread has run the
            // delegate. SaveFile itself returns as soon as the thread starts, before the zip
            // exists.
            tsk = new Thread(() => { 
            // The XML is written into the temp folder so that it is zipped together with the
            // copied files.
            m_xDoc.Save(FileAddressPath + "MediaElement_imwb.xml");

            DrawView_CommonLib.CommonMethod.PageCode = 0;
            //保存到本地时，除了退出操作先在应用面板显示提示框“正在上传课件至教学云平台...”外，其余保存到本地或另存为本地文件的操作不需要出现该提示框
            Application.Current.Dispatcher.Invoke(()=>
            {
                // When IsLoaclSave is true no upload follows, so the upload button keeps its
                // state; the Save button is disabled in both cases.
                if (!IsLoaclSave)
                {
                    //上传时禁止再次保存
                    ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading.IsEnabled = false;
                    ExcuteCommonCommand.GetInstance(null).cusFunction.IsStory = true;
                    ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading_IsEnabledChanged();
                }
                // The Save button is re-enabled by the local-success branch below and by
                // ActionContinue and ActionCancel. The two cloud branches leave it disabled.
                ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = false;
            }
                );

            // 打包输出文件夹
            ZipFolder.CompressDirectory(FileAddressPath, FileAddress, 9, 1024);

            // From here on the zip at FileAddress exists. IsSaveCloud marks a cloud save in
            // progress until one of the three branches below clears it.
            DrawView.GetInstance().FlushMemory();
                Application.Current.Dispatcher.Invoke(() =>
                    {
                        DrawView.GetInstance().IsSaveCloud = true;
                    }
                );
    //清理GC
    GC.Collect();

                //结束操作 

                if (DrawView.GetInstance()._IsUploading && !IsLoaclSave)
                {
                    // The waiting window appears only when IsCloseWin is set. load keeps the last
                    // window created on this instance, and it is closed at the end of this branch
                    // if it is set.
                    if (DrawView.GetInstance().IsCloseWin)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            //等待加载
                            load = new WaitLoading();
                            Grid grid = ChildObject.GetChildObject<Grid>(load.grid, "Grid_Load");
                            load.TextName.Text = Application.Current.FindResource("P_LANG_DEFAULTAPPPAGE_STOUP_UPLOADCOURSEWARE").ToString();
                            load.Show();
                        });
                    }

                    // The hash and the update both use the file at m_openFileNameLoaclAddress, not
                    // FileAddress. They cover the zip just written only when the two paths are the
                    // same.
                    string md5 = StrByParamsHelper.GetFileMD5Hash(DrawView.GetInstance().m_openFileNameLoaclAddress);
                    DrawView.GetInstance().SystemMD5 = md5;
                    // UpdateCourseware reports its result as a bool. On false, _IsUploading is set
                    // true, so the next non-local save takes this branch again.
                    bool result = FileManager.GetInstance().UpdateCourseware(DrawView.GetInstance().m_openFileNameLoaclAddress, md5);
                    if (!result)
                    {
                        DrawView.GetInstance()._IsUploading = true;

                    }

                    #region 保存云课件之后开启页码包含文本编辑时，之前进行的文本编辑也要能被保存
                    //将编辑保存条数置为0 为下次编辑的时候恢复保存键显示
                    HistoryActionManager.GetInstance().HistoryNumber_Edit = 0;
                    // Both completion flags are set before the UI pass below resets the text
                    // boxes.
                    DrawView.GetInstance().IsCompletionEnforcement = true;
                    DrawView.GetInstance().IsCompletionSave = false;
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // Every text box on every page that still has undo history gets UndoLimit
                        // 0. In WPF, setting the limit clears the undo stack and a limit of 0
                        // keeps no steps, so CanUndo turns false and the first edit after the save
                        // counts as a new change.
                        foreach (var item in PageManager.GetInstance().pageList)
                        {
                            foreach (var item_Child in item.cacheLayer.Children)
                            {
                                if (item_Child is TextBoxNode)
                                {
                                    //清除文本框的最大撤销步骤限制 使其在第一次编辑的时候可以恢复保存键显示
                                    if (((TextBoxNode)item_Child).richTextBox.CanUndo)
                                    {
                                        ((TextBoxNode)item_Child).richTextBox.UndoLimit = 0;
                                    }
                                }
                            }                                                                                                  
                        }
                        // Clears the in-progress flag, then sets IsStory back to false before
                        // btnUploading_IsEnabledChanged runs. This undoes the change made at the
                        // start of the worker.
                        DrawView.GetInstance().IsSaveCloud = false;
                        ExcuteCommonCommand.GetInstance(null).cusFunction.IsStory = false;
                        ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading_IsEnabledChanged();
                        // load is null only if no waiting window has ever been created on this
                        // instance.
                        if (load != null)
                        {
                            load.Close();
                        }
                    });
                    #endregion
                }
                else if (DrawView.GetInstance().m_Islogin && !IsLoaclSave)
                {
                    // The upload name is the last path segment cut at its first dot. For example,
                    // "C:\\work\\Unit.v2.iwb" gives "Unit".
                    string[] strFileName = FileAddress.Split('\\');
                    string FileName = strFileName[strFileName.Length - 1].Split('.')[0];
                    FileManager.GetInstance().SaveCourseware(FileAddress, FileName);
                    // Tells the next CheckConn tick that the upload call has returned, so that
                    // tick clears the flag instead of suspending the worker and prompting.
                    this._IsOvertime = true;

                    //清理打开文件路径
                    DrawView.GetInstance().m_OpenLocal = "";
                    // From now on, a save with IsLoaclSave false takes the update branch above
                    // instead of uploading a new courseware.
                    DrawView.GetInstance()._IsUploading = true;

                    //将编辑保存条数置为0 为下次编辑的时候恢复保存键显示
                    HistoryActionManager.GetInstance().HistoryNumber_Edit = 0;

                    Application.Current.Dispatcher.Invoke(() =>
                        {
                            //完成操作 
                            DrawView.GetInstance().IsSaveCloud = false;

                            // The start of this worker set IsStory, because this branch requires
                            // IsLoaclSave to be false; it is reset and the upload button
                            // refreshed.
                            if (ExcuteCommonCommand.GetInstance(null).cusFunction.IsStory)
                            {
                                ExcuteCommonCommand.GetInstance(null).cusFunction.IsStory = false;
                                ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading_IsEnabledChanged();
                            }

                        }
                    );
                }
                else
                {
                    // Local save, or no login: the success message is shown, the save flags are
                    // cleared and the Save button comes back.
                    Application.Current.Dispatcher.Invoke(() =>
                            {
                                string saveSuccessText = Application.Current.FindResource("P_LANG_WIN_SAVE_SUCCESS").ToString();
                                DrawView.GetInstance().IsSaveLocal = false;
                                DrawView.GetInstance().IsSaveCloud = false;
                                MessageBoxEx.TimeShow(saveSuccessText);
                                ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                                DrawView.GetInstance().IsCompletionEnforcement = true;
                                //将编辑保存条数置为0 为下次编辑的时候恢复保存键显示
                                HistoryActionManager.GetInstance().HistoryNumber_Edit = 0;

                            }
                            );
                }


            });
            // Start returns at once; writing, zipping and the follow-up finish later on tsk.
            tsk.Start();

        }
        /// <summary>
        /// Same serialization as SaveFile, but all on the calling thread, with UI steps passed
        /// through Dispatcher.Invoke, which runs them inline when the caller is the UI thread. It
        /// ends by updating the cloud courseware and deleting the file at
        /// m_openFileNameLoaclAddress.
        /// </summary>
        public void SySaveFile<T>(ObservableCollection<T> listPage, string FileAddress)
        {
            // 判断是否有临时文件夹,没有的话，就新建
            if (string.IsNullOrEmpty(DrawView.GetInstance().OpenTime))
            {
                //未获得打开文件时间  创建新的临时文件夹
                FileAddressPath = string.Format(CommonVariable.s_TempFilePath + "\\S{0:yyyyMMddHHmmsssss}\\", DateTime.Now);
            }
            else
            {
                //以打开的文件时间保存临时路径，打开文件时创建的临时文件，累计保存增加文件到临时文件夹
                string dirname = CommonVariable.s_TempFilePath + @"\";
                // Same temp-folder rule as SaveFile. Here the temp folder itself comes into being
                // when InitXmlPageSet creates its Pages subfolder, because
                // Directory.CreateDirectory also builds missing parent folders.
                FileAddressPath = Path.Combine(dirname, DrawView.GetInstance().OpenTime + @"\");
            }
            // 创建文件夹路径


            m_selectDirectoryName = Path.GetDirectoryName(FileAddress);



            // 判断文件夹是否存在
            if (!Directory.Exists(m_selectDirectoryName))
            {
                // 创建文件夹
                Directory.CreateDirectory(m_selectDirectoryName);
            }

            #region 创建Xml初始化文档,视频计数，
            // The lines above created the folder of FileAddress, so that the zip can be written
            // there; they did not create the temp folder.
            InitXmlDocment();

            int index = 0;
            // The first pass only tallies video nodes into VdieoCount; the writing pass follows.
            foreach (T item in listPage)
            {
                PageNode p = item as PageNode;

                foreach (var item4 in p.cacheLayer.Children)
                {
                 
                    if (item4.GetType().Name == EnumElements.VideoNode.ToString())
                    {
                        VdieoCount++;
                    }
                      

                }

            }

            CommonMethod.PageCode = 0;

            #endregion

            // The second pass mirrors SaveFile's page loop. index advances at the end of each page
            // here rather than right after the page setup, which yields the same values.
            foreach (T item in listPage)
            {


                // A non-PageNode item gives null here, and reading cacheLayer on the next line
                // throws.
                PageNode page = item as PageNode;

                InkCanvas SavePage = page.cacheLayer;
                // 解析目标集合的InkCanvas元素（页面信息设置）
                InitXmlPageSet(SavePage, index, page);
                // 保存图片
                CommonMethod.InkCanvasImageSource(SavePage, page.pageBackground, FilePath);

                // As in SaveFile, the page's defs id has taken the current value first.
                m_count++;

                // 轨迹元素
                string points = string.Empty;
                #region 轨迹元素
                if (SavePage.Strokes.Count > 0)
                {
                    foreach (Stroke stroke in SavePage.Strokes)
                    {
                        points = string.Empty;
                        foreach (var point in stroke.StylusPoints)
                        {
                            points += string.Format("{0} {1} ", point.X, point.Y);
                        }
                        if (points.Length > 0)
                            points = points.Substring(0, points.Length - 1);

                        XElement eleStroke = new XElement(m_svg + "stroke");
                        eleStroke.Add(new XAttribute("id", ""));
                        // Same stroke encoding as SaveFile, including the GetPenType side effects
                        // that feed the width and href attributes.
                        eleStroke.Add(new XAttribute("class", this.GetPenType(stroke)));
                        eleStroke.Add(new XAttribute("stroke-linecap", false));
                        eleStroke.Add(new XAttribute("stroke-linejoin", true));
                        eleStroke.Add(new XAttribute("stroke-miterlimit", true));
                        eleStroke.Add(new XAttribute("width", m_stroke_width));
                        eleStroke.Add(new XAttribute("stroke", stroke.DrawingAttributes.Color));
                        eleStroke.Add(new XAttribute("href", m_image_href));

                        XElement easing = new XElement(m_svg + "linearGradient");
                        easing.Add(new XAttribute("x1", ""));
                        easing.Add(new XAttribute("y1", ""));
                        easing.Add(new XAttribute("x2", ""));
                        eleStroke.Add(easing);
                        XElement style = new XElement(m_svg + "style");
                        eleStroke.Add(style);
                        XElement desc = new XElement(m_svg + "desc");
                        XElement unknown = new XElement(m_svg + "path_data");
                        unknown.Add(new XAttribute("d", points));
                        desc.Add(unknown);
                        eleStroke.Add(desc);
                        m_viewbox.Add(eleStroke);

                        XElement ElementItem = new XElement(m_iwb + "item",
                                      new XAttribute("source", "stroke" + m_count));

                        m_xRoot.Add(ElementItem);
                    }
                }
                #endregion

                // 遍历画布中的其他对象

                foreach (UIElement item4 in SavePage.Children)
                {
                    // Unlike SaveFile, office file and flash nodes are not matched here, so they
                    // reach the final else and are left out of the document.
                    if (item4.GetType().Name == EnumElements.ArrowNode.ToString())
                    {
                        SaveArrowNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.ConeNode.ToString())
                    {
                        SaveConeNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.CubeNode.ToString())
                    {
                        SaveCubeNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.CuboidNode.ToString())
                    {
                        SaveCuboidNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.CylinderNode.ToString())
                    {
                        SaveCylinderNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.DiamondNode.ToString())
                    {
                        SaveDiamondNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.EllipseNode.ToString())
                    {
                        SaveEllipseNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.ImageNode.ToString())
                    {
                        SaveImageNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.LineNode.ToString())
                    {
                        SaveLineNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.ParallelogramNode.ToString())
                    {
                        SaveParallelogramNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.RectangleNode.ToString())
                    {
                        SaveRectangleNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.TextBoxNode.ToString())
                    {
                        SaveTextBoxNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.TextTableNode.ToString())
                    {
                        SaveTextTableNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.TrapezoidNode.ToString())
                    {
                        SaveTrapezoidNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.TriangleNode.ToString())
                    {
                        SaveTriangleNode(item4 as UIElement);
                    }
                    else if (item4.GetType().Name == EnumElements.VideoNode.ToString())
                    {
                       
                        #region 保存视频

                        // Video is written inline here rather than through SaveVideoNode, and
                        // there is no existence check, so the entry is added even when no media
                        // file was copied.
                        m_newVideoFile = string.Format(FileAddressPath + "Media\\");
                        if (!Directory.Exists(m_newVideoFile))
                        {
                            Directory.CreateDirectory(m_newVideoFile);
                        }
                        VideoNode video = item4 as VideoNode;
                        // Sets play and starts playback on the node before its source is read.
                        video.play = true;
                        video.Play();
                        XElement element = new XElement(m_svg + "video");

                        // The href name comes from the MediaElement's Source, while Pack copies
                        // video.filePath. The entry resolves inside the zip only when both carry
                        // the same file name.
                        string MediaElemt = (video.FindName("myVideo") as MediaElement).Source.OriginalString;
                        string fileName = Path.GetFileName(MediaElemt);
                        Pack(video.filePath, "Media\\");

                        element.Add(new XAttribute("id", "video" + m_count));
                        element.Add(new XAttribute(m_xlink + "href", "Media\\" + fileName));
                        SetAttributes(video, element);
                        m_viewbox.Add(element);

                        XElement ElementItem = new XElement(m_iwb + "item",
                                                     new XAttribute("source", "video" + m_count));
                        m_xRoot.Add(ElementItem);
                        #endregion

                    }
                    else if (item4.GetType().Name == EnumElements.AudioNode.ToString())
                    {
                        SaveAudioNode(item4 as UIElement);
                    }
                    else
                    {
                        continue;
                    }
                    if (item4.GetType().Name != EnumElements.TextBoxNode.ToString())
                    {
                        m_count++;
                    }
                }

                index++;
            }
            // InitXmlDocment deleted any earlier XML in the temp folder, so this writes the new
            // document unless something has created the file since.
            if (!File.Exists(FileAddressPath + "MediaElement_imwb.xml"))
            {
                m_xDoc.Save(FileAddressPath + "MediaElement_imwb.xml");
            }

            // SySaveFile never turns the Save button back on itself.
            Application.Current.Dispatcher.Invoke(() =>
                {
                    ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = false;
                }
            );

            //打包
            ZipFolder.CompressDirectory(FileAddressPath, FileAddress, 9, 1024);

            //清理GC
            GC.Collect();

            string saveSuccessText = Application.Current.FindResource("P_LANG_WIN_SAVE_SUCCESS").ToString();
            // IsSaveCloud is true only while the hash and the update below run; it is cleared near
            // the end.
            DrawView.GetInstance().IsSaveCloud = true;

            // As in SaveFile, the hash and UpdateCourseware use m_openFileNameLoaclAddress, and a
            // false result sets _IsUploading.
            string md5 = StrByParamsHelper.GetFileMD5Hash(DrawView.GetInstance().m_openFileNameLoaclAddress);
            DrawView.GetInstance().SystemMD5 = md5;
            bool result = FileManager.GetInstance().UpdateCourseware(DrawView.GetInstance().m_openFileNameLoaclAddress, md5);
            if (!result)
            {
                DrawView.GetInstance()._IsUploading = true;
            }
            // The file at m_openFileNameLoaclAddress is deleted once the update call returns,
            // whatever its result.
            if (File.Exists(DrawView.GetInstance().m_openFileNameLoaclAddress))
            {
                File.Delete(DrawView.GetInstance().m_openFileNameLoaclAddress);
            }

            //将编辑保存条数置为0 为下次编辑的时候恢复保存键显示
            HistoryActionManager.GetInstance().HistoryNumber_Edit = 0;
            DrawView.GetInstance().IsCompletionEnforcement = true;
            DrawView.GetInstance().IsCompletionSave = false;
            // Same undo reset as SaveFile's update branch, here run synchronously through the
            // dispatcher.
            Application.Current.Dispatcher.Invoke(() =>
                {
                    foreach (var pageItem in PageManager.GetInstance().pageList)
                    {
                        foreach (var item_Child in pageItem.cacheLayer.Children)
                        {
                            if (item_Child is TextBoxNode)
                            {
                                if (((TextBoxNode)item_Child).richTextBox.CanUndo)
                                {
                                    ((TextBoxNode)item_Child).richTextBox.UndoLimit = 0;
                                }
                            }
                        }
                    }
                }
            );

            //结束操作 
            DrawView.GetInstance().IsSaveCloud = false;
            // Ends the save by setting IsStory to false and refreshing the upload button; nothing
            // earlier in this method set IsStory to true.
            Application.Current.Dispatcher.Invoke(() =>
                {
                    ExcuteCommonCommand.GetInstance(null).cusFunction.IsStory = false;
                    ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading_IsEnabledChanged();
                }
            );

        }
        /// <summary>
        /// 超时窗口 tick
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void theout(object source, ElapsedEventArgs e)
        {
            // Matches the System.Timers ElapsedEventHandler signature. Timer callbacks arrive on a
            // pool thread, so CheckConn, which opens windows and suspends tsk, is run on the UI
            // thread.
            Application.Current.Dispatcher.Invoke(new Action(CheckConn));
        }

        /// <summary>
        /// 检查超时，弹出窗口
        /// </summary>
        void CheckConn()
        {
            

            // Without an internet connection the tick does nothing: no prompt and no suspension.
            if (!NetCore.IsConnectedInternet())
            {
                return; 
            }

            //关闭继续超时提示窗口随后进行保存操作	
            if (_IsOvertime)
            {
                // SaveFile's login branch has already returned from its upload call, so this tick
                // only clears the flag and leaves the worker running.
                _IsOvertime = false;
            }
            else
            {
                // Freezes the worker wherever it is (zipping, hashing or inside an upload call)
                // until ActionContinue or ActionCancel resumes it. SaveFile must have started tsk
                // before the first tick.
                tsk.Suspend();

                // _IsOvertimeAct keeps a single prompt: the first tick creates it, and later ticks
                // only bring it to the front while it is open.
                if (!_IsOvertimeAct)
                {
                    winOverTime = new WinOverTime();
                    _IsOvertimeAct = true;
                    winOverTime.Topmost = true;
                    // The prompt's continue and cancel actions go to ActionContinue and
                    // ActionCancel, which both clear _IsOvertimeAct and close this window.
                    winOverTime._actionContinue += new Action(ActionContinue);
                    winOverTime._actionCancel += new Action(ActionCancel);
                    winOverTime.Show();
                }
                else
                {
                    winOverTime.Activate();
                }
            }
        }


        /// <summary>
        /// 取消操作
        /// </summary>
        void ActionCancel()
        {
            // Cancel ends the save; clearing the flag lets a later tick prompt again.
            _IsOvertimeAct = false;
            // Resume comes before Abort because aborting a suspended thread makes Abort throw
            // ThreadStateException in the caller, and the abort stays pending until the thread
            // resumes.
            tsk.Resume();
            tsk.Abort();
            winOverTime.Close();

            // The worker's own closing steps do not run after the abort, so the flags and buttons
            // they would reset are set here instead.
            DrawView.GetInstance().IsSaveCloud = false;
            DrawView.GetInstance().m_IsExit = false;

            DrawView.GetInstance().IsCompletionEnforcement = true;
            Application.Current.Dispatcher.Invoke(() =>
                    {
                        //将编辑保存条数置为0 为下次编辑的时候恢复保存键显示
                        HistoryActionManager.GetInstance().HistoryNumber_Edit = 0;
                        ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                        // After a cancel, Save is enabled again and the upload button stays
                        // disabled.
                        ExcuteCommonCommand.GetInstance(null).cusFunction.btnUploading.IsEnabled = false;
                     }
                        );
        }

        /// <summary>
        /// 继续操作
        /// </summary>
        void ActionContinue()
        {
            // Continue lets the worker carry on from where it was suspended, and the rest of its
            // branch then runs as usual.
            _IsOvertimeAct = false;
            tsk.Resume();
            DrawView.GetInstance().IsSaveLocal = false;

            DrawView.GetInstance().IsCompletionEnforcement = true;
            Application.Current.Dispatcher.Invoke(() =>
                    {
                        //将编辑保存条数置为0 为下次编辑的时候恢复保存键显示
                        HistoryActionManager.GetInstance().HistoryNumber_Edit = 0;
                        // Save is enabled now, while the worker may still be zipping or uploading.
                        ExcuteMenuCommand.GetInstance(null).mainMenu.btnSave.IsEnabled = true;
                    }
                        );
            winOverTime.Close();
        }






        #region 功能函数
        /// <summary>
        /// 是否保存视频
        /// </summary>
        /// <value>
        /// true if this instance is tip save; otherwise, false.
        /// </value>
        public bool isTipSave
        {
            // Reading assigns true to _isTipSave and returns it, so a read yields true whatever
            // was set before.
            get { return _isTipSave = true; }
            set
            {
                _isTipSave = value;
            }
        }
        bool _isTipSave = true;
        /// <summary>
        /// 创建Xml初始化文档
        /// </summary>
        private void InitXmlDocment()
        {
            // A stale XML from an earlier save in the same temp folder is removed first.
            // SySaveFile relies on this, since it writes the file only when it is absent.
            if (File.Exists(FileAddressPath + "MediaElement_imwb.xml"))
            {
                File.Delete(FileAddressPath + "MediaElement_imwb.xml");
            }

            m_xDoc = new XDocument();
            // XML 1.0, utf-8, standalone.
            m_xDoc.Declaration = new XDeclaration("1.0", "utf-8", "yes");
            // The root is iwb_series in the m_iwb namespace. It declares the svg and xlink
            // prefixes, so child elements serialize with the svg prefix and href attributes with
            // the xlink prefix.
            m_xRoot = new XElement(m_iwb + "iwb_series",
                new XAttribute("xmlns", m_iwb),
                new XAttribute(XNamespace.Xmlns + "svg", m_svg.NamespaceName),
                new XAttribute(XNamespace.Xmlns + "xlink", m_xlink.NamespaceName),
                new XAttribute("version", "1.0"));
            m_xDoc.Add(m_xRoot);
        }

        /// <summary>
        /// InitXmlPageSet
        /// </summary>
        private void InitXmlPageSet(InkCanvas canvas, int index, PageNode pageNode)
        {

            // Builds one page's svg element and its item entry. It must run before any element of
            // the page is written, because it replaces m_viewbox and sets FilePath.
            try
            {
                // White in #AARRGGBB form; it stays the fill unless the page has a plain-colour
                // background.
                string strBgColor = "#FFFFFFFF";
                string strBgImage = "";

                m_newPageFile = string.Format(FileAddressPath + "Pages\\");

                if (!Directory.Exists(m_newPageFile))
                {
                    Directory.CreateDirectory(m_newPageFile);
                }

                // The caller's CommonMethod.InkCanvasImageSource reads FilePath right after this
                // method returns.
                FilePath = m_newPageFile;

                #region 取得页面背景信息和文件保存信息
                // A non-empty BgType overrides pageBgType: PureColorBg keeps plain colour, and any
                // other text forces PreImageBg. LocalImageBg can reach the branch below only when
                // BgType is empty.
                if (!String.IsNullOrEmpty(pageNode.BgType))
                {
                    if (pageNode.BgType != EnumPageBackgroundType.PureColorBg.ToString())
                    {
                        pageNode.pageBgType = EnumPageBackgroundType.PreImageBg;
                    }
                    else
                    {
                        pageNode.pageBgType = EnumPageBackgroundType.PureColorBg;
                    }
                }
                if (pageNode.pageBgType == EnumPageBackgroundType.PureColorBg)
                {
                    // 背景颜色
                    strBgColor = pageNode.GetPageNodeBackground<String>();
                }
                else if (pageNode.pageBgType == EnumPageBackgroundType.LocalImageBg)
                {
                    //用户导入的本地图片
                    m_newPageFile = string.Format(FileAddressPath + "Pages\\");
                    if (!Directory.Exists(m_newPageFile))
                    {
                        Directory.CreateDirectory(m_newPageFile);
                    }

                    // For local images, the background is read as the path of a source file.
                    String sourcePath = pageNode.GetPageNodeBackground<String>();
                    // 图片路径：判断是否有重复文件
                    string t_fileName = Path.GetFileName(sourcePath);
                    // On a name clash in Pages, m_count is added as a prefix: with m_count 7,
                    // "sea.jpg" becomes "7_sea.jpg". The copy below overwrites if even that name
                    // exists.
                    if (File.Exists(m_newPageFile + t_fileName))
                    {
                        t_fileName = m_count + "_" + t_fileName;
                    }
                    // 获取图片的虚拟Url
                    strBgImage = "Pages\\" + t_fileName;

                    // 将图片拷贝到"FileAddressPath + Pages"目录
                    File.Copy(sourcePath, m_newPageFile + t_fileName, true);

                }
                else if (pageNode.pageBgType == EnumPageBackgroundType.PreImageBg)
                {
                    //预设背景图片
                    m_newPageFile = string.Format(FileAddressPath + "Pages\\");
                    if (!Directory.Exists(m_newPageFile))
                    {
                        Directory.CreateDirectory(m_newPageFile);
                    }
                    // Preset backgrounds are written from the page's BitmapImage, so page 0 gives
                    // Pages\\Page_0.png.
                    strBgImage = "Pages\\Page_" + index + ".png";
                    BitmapImage bitmapSource = pageNode.GetPageNodeBackground<BitmapImage>();
                    CommonMethod.SaveWriteableBitmap(bitmapSource, m_newPageFile + "Page_" + index + ".png");
                }
                #endregion

                // The viewBox spans the page size from the origin; a 1920 by 1080 page gives "0 0
                // 1920 1080".
                string viewBox = "0 0 " + pageNode.pageWidth + " " + pageNode.pageHeight; ;

                m_viewbox = new XElement(m_svg + "svg",
                   new XAttribute("viewBox", viewBox)
                   );

                // The page's svg is appended to the root before the page's item entry, so svg
                // elements and item entries interleave in document order.
                m_xRoot.Add(m_viewbox);


                XElement g = new XElement(m_svg + "g");
                // Nested groups: an outer g, an inner g with id g{index}, and a defs holding
                // canvas size, background fill and background type. The fill keeps characters 3 to
                // 8 of the #AARRGGBB string, so "#FF336699" becomes "#336699". The defs id uses
                // m_count before the caller advances it.
                XElement g2 = new XElement(m_svg + "g",
                    new XAttribute("id", "g" + index),
                    new XElement(m_svg + "defs",
                        new XAttribute("id", "defs" + m_count),
                        new XAttribute("width", canvas.Width),
                        new XAttribute("height", canvas.Height),
                        new XAttribute("fill", "#" + strBgColor.ToString().Substring(3, 6)),
                        new XAttribute("type", pageNode.pageBgType)));

                g.Add(g2);
                m_viewbox.Add(g);

                // The page's item entry points at the defs id and carries the background image
                // path, which is empty for plain-colour pages.
                XElement elePage = new XElement(m_iwb + "item",
                                                new XAttribute("source", "defs" + m_count),
                                                new XAttribute("document_identify", ""),
                                                new XAttribute("href", strBgImage));

                m_xRoot.Add(elePage);
            }

            catch (Exception s) 
            {
                // Logged and passed on, so the save stops and its caller reports the failure: the
                // page's svg element was not added, and its elements would land in the previous
                // page's svg.
                DrawViewLog.WriteLog(s.ToString());
                throw;
            }
        }

        /// <summary>
        /// SaveArrowNode
        /// </summary>
        /// <param name="element"></param>
        private void SaveArrowNode(UIElement element)
        {
            // The as-cast yields null for a non-ArrowNode; the caller passes only nodes whose type
            // name matched.
            ArrowNode arrow = element as ArrowNode;
            XElement eleArrow = new XElement(m_svg + "shape-line");          //箭头元素

            // The head's angle and length are written first; SaveShapeBaseElement then adds the
            // shared attributes, including the start and end points it writes for arrows.
            eleArrow.Add(new XAttribute("angle", arrow.arrowAngle));
            eleArrow.Add(new XAttribute("length", arrow.arrowLength));

            // An empty class means the item entry gets no class attribute.
            SaveShapeBaseElement(arrow, eleArrow, "", "shape-line" + m_count);
        }
        private void SaveConeNode(UIElement element)
        {
            ConeNode cone = element as ConeNode;
            // A cone is written as the diagonal of its bounding box only: bound (10, 20, 100, 50)
            // gives "M10 20L110 70". Cube, cuboid and cylinder use the same form.
            string d = string.Format("M{0} {1}L{2} {3}", cone.bound.X, cone.bound.Y, cone.bound.X + cone.bound.Width, cone.bound.Y + cone.bound.Height);
            XElement eleCone = new XElement(m_svg + "shape-path",
                new XAttribute("d", d));
            SaveShapeBaseElement(cone, eleCone, "", "shape-path" + m_count);
        }
        private void SaveCubeNode(UIElement element)
        {
            CubeNode cube = element as CubeNode;
            string d = string.Format("M{0} {1}L{2} {3}", cube.bound.X, cube.bound.Y, cube.bound.X + cube.bound.Width, cube.bound.Y + cube.bound.Height);
            XElement eleCube = new XElement(m_svg + "shape-path",
                new XAttribute("d", d));
            // Cube and cuboid use the shape-path-color id prefix and class; cone and cylinder use
            // plain shape-path with no class.
            SaveShapeBaseElement(cube, eleCube, "shape-path-color", "shape-path-color" + m_count);
        }
        private void SaveCuboidNode(UIElement element)
        {
            CuboidNode cuboid = element as CuboidNode;
            string d = string.Format("M{0} {1}L{2} {3}", cuboid.bound.X, cuboid.bound.Y, cuboid.bound.X + cuboid.bound.Width, cuboid.bound.Y + cuboid.bound.Height);
            XElement eleCuboid = new XElement(m_svg + "shape-path",
                new XAttribute("d", d));
            SaveShapeBaseElement(cuboid, eleCuboid, "shape-path-color", "shape-path-color" + m_count);
        }
        private void SaveCylinderNode(UIElement element)
        {
            CylinderNode cylinder = element as CylinderNode;
            string d = string.Format("M{0} {1}L{2} {3}", cylinder.bound.X, cylinder.bound.Y, cylinder.bound.X + cylinder.bound.Width, cylinder.bound.Y + cylinder.bound.Height);
            XElement eleCylinder = new XElement(m_svg + "shape-path",
                new XAttribute("d", d));
            SaveShapeBaseElement(cylinder, eleCylinder, "", "shape-path" + m_count);
        }
        private void SaveDiamondNode(UIElement element)
        {
            DiamondNode diamond = element as DiamondNode;
            // The diamond's corners are the midpoints of the bound's top, right, bottom and left
            // sides: bound (0, 0, 100, 60) gives "M50 0L100 30L50 60L0 30Z".
            string d = string.Format("M{0} {1}L{2} {3}L{4} {5}L{6} {7}Z", (diamond.bound.X + diamond.bound.Width / 2), diamond.bound.Y, diamond.bound.X + diamond.bound.Width, diamond.bound.Y + diamond.bound.Height / 2,
                                        diamond.bound.X + diamond.bound.Width / 2, diamond.bound.Y + diamond.bound.Height, diamond.bound.X, diamond.bound.Y + diamond.bound.Height / 2);

            XElement eleDiamond = new XElement(m_svg + "shape-path",
                             new XAttribute("d", d));
            SaveShapeBaseElement(diamond, eleDiamond, "shape-path-color", "shape-path-color" + m_count);
        }
        private void SaveEllipseNode(UIElement element)
        {
            EllipseNode ellipse = element as EllipseNode;
            // Centre and radii come from the bound: (10, 10, 80, 40) gives cx 50, cy 30, rx 40 and
            // ry 20.
            XElement eleEllipse = new XElement(m_svg + "shape-ellipse",
                                        new XAttribute("cx", (ellipse.bound.X + ellipse.bound.Width / 2)),
                                        new XAttribute("cy", (ellipse.bound.Y + ellipse.bound.Height / 2)),
                                        new XAttribute("rx", (ellipse.bound.Width / 2)),
                                        new XAttribute("ry", (ellipse.bound.Height / 2)));
            SaveShapeBaseElement(ellipse, eleEllipse, "", "shape-ellipse" + m_count);

        }
        /// <summary>
        /// Used by both save methods; the image's size comes from its border, and its border style
        /// and opacity are stored alongside.
        /// </summary>
        private void SaveImageNode(UIElement element)
        {
            ImageNode image = element as ImageNode;
            // The image file is copied into Images\\ under its own name. A second image with the
            // same name keeps the first copy, and both entries then point to it.
            Pack(image.sourcePath, "Images\\");
            XElement eleImage = new XElement(m_svg + "image",
                new XAttribute("id", "image" + m_count),
                new XAttribute(m_xlink + "href", "Images\\" + Path.GetFileName(image.sourcePath)),
                new XAttribute("x", InkCanvas.GetLeft(image)),
                new XAttribute("y", InkCanvas.GetTop(image)),
                new XAttribute("width", image.border.Width),
                new XAttribute("height", image.border.Height),
                new XAttribute("borderType", image.borderBrushColor.strokeBorderType),
                new XAttribute("borderColor", image.borderBrushColor.colorBrush != null ? image.borderBrushColor.colorBrush.ToString() : ""),
                new XAttribute("borderWidth", image.borderBrushColor.strokeWidth),
                new XAttribute("opacity", image.Opacity)
                );

            m_viewbox.Add(eleImage);

            XElement ElementItem = new XElement(m_iwb + "item",
                                         new XAttribute("source", "image" + m_count));
            m_xRoot.Add(ElementItem);

        }

        private void SaveOfficeNode(UIElement element)
        {
            OfficefileNode image = element as OfficefileNode;
            // Office files are also copied into the Images folder and referenced there by file
            // name.
            Pack(image.sourcePath, "Images\\");
            XElement officeel = new XElement(m_svg + "document",
                new XAttribute("id", "document" + m_count),
                new XAttribute(m_xlink + "href", "Images\\" + Path.GetFileName(image.sourcePath)),
                new XAttribute("x", InkCanvas.GetLeft(image)),
                new XAttribute("y", InkCanvas.GetTop(image)),
                new XAttribute("width", image.Width),
                new XAttribute("height", image.Height)
                );




            m_viewbox.Add(officeel);

            XElement ElementItem = new XElement(m_iwb + "item",
                                         new XAttribute("source", "document" + m_count));
            m_xRoot.Add(ElementItem);

        }

        private void SaveLineNode(UIElement element)
        {
            LineNode line = element as LineNode;
            // No geometry is added here; SaveShapeBaseElement adds the start and end points and
            // the end-top style for line nodes.
            XElement eleLine = new XElement(m_svg + "shape-line");

            SaveShapeBaseElement(line, eleLine, "", "shape-line" + m_count);
        }

        private void SaveParallelogramNode(UIElement element)
        {
            ParallelogramNode parallelogram = element as ParallelogramNode;
            // leftTopPointRadio is the fraction of the width by which the top edge is shifted
            // right and the bottom edge shortened: bound (0, 0, 100, 50) with 0.2 gives "M20 0L100
            // 0L80 50L0 50Z".
            string d = string.Format("M{0} {1}L{2} {3}L{4} {5}L{6} {7}Z", (parallelogram.bound.X + parallelogram.bound.Width * parallelogram.leftTopPointRadio), parallelogram.bound.Y,
                parallelogram.bound.X + parallelogram.bound.Width, parallelogram.bound.Y,
                parallelogram.bound.X + parallelogram.bound.Width * (1 - parallelogram.leftTopPointRadio), parallelogram.bound.Y + parallelogram.bound.Height,
                parallelogram.bound.X, parallelogram.bound.Y + parallelogram.bound.Height);
            XElement eleParallelogram = new XElement(m_svg + "shape-path",
                             new XAttribute("d", d));
            SaveShapeBaseElement(parallelogram, eleParallelogram, "shape-path-color", "shape-path-color" + m_count);
        }

        private void SaveRectangleNode(UIElement element)
        {
            RectangleNode rectangle = element as RectangleNode;
            // A rectangle is stored as an svg defs element holding its bound, with the "defs" id
            // prefix that page backgrounds also use.
            XElement eleRectangle = new XElement(m_svg + "defs",
                           new XAttribute("x", rectangle.bound.X),
                           new XAttribute("y", rectangle.bound.Y),
                           new XAttribute("width", rectangle.bound.Width),
                           new XAttribute("height", rectangle.bound.Height));
            SaveShapeBaseElement(rectangle, eleRectangle, "", "defs" + m_count);
        }

        /// <summary>
        /// Writes a text box as an svg text element with one tspan per non-empty Run, plus a
        /// character index and per-paragraph spacing lists. It advances m_count itself, which is
        /// why the caller's loop skips its step for text boxes.
        /// </summary>
        private void SaveTextBoxNode(UIElement element)
        {
            TextBoxNode eleTextbox = element as TextBoxNode;
            // Fallback font for boxes whose fontFamily is null.
            string defaultFontFamily = Application.Current.FindResource("P_LANG_DEFAULTAPPPAGE_DEFAULTFONTFAMILY").ToString();
            // The text element gets the current m_count, and its runs get the values that follow.
            XElement text = new XElement(m_svg + "text",
                            new XAttribute("id", "text" + m_count),
                            new XAttribute("x", eleTextbox.bound.X),
                            new XAttribute("y", eleTextbox.bound.Y),
                            new XAttribute("width", eleTextbox.Width),
                            new XAttribute("height", eleTextbox.Height),
                            new XAttribute("fill", eleTextbox.background != null ? eleTextbox.background.ToString() : "transparent"),
                            new XAttribute("font-family", eleTextbox.fontFamily != null ? eleTextbox.fontFamily.ToString() : defaultFontFamily),
                            new XAttribute("font-size", eleTextbox.fontSize),
                            new XAttribute("horizontal-alignment", eleTextbox.richTextBox.Document.TextAlignment),
                            new XAttribute("vertical-alignment", eleTextbox.VerticalAlignment),
                            new XAttribute("line-height", eleTextbox.richTextBox.Document.LineHeight),
                            new XAttribute("isModel", eleTextbox.isModel.ToString()),
                            new XAttribute("template", eleTextbox.m_template));

            #region 文字索引
            // TextIndex lists, for each character left after removing \r, its position in the
            // original strText, searching onward from the previous hit. For example, "a\r\nb"
            // gives "0,2,3,", with a trailing comma.
            var arrayContent = eleTextbox.strText.Replace("\r", "").ToList();
            string textIndex = "";
            int startIndex = 0;
            foreach (var item2 in arrayContent)
            {
                var lastIndex = eleTextbox.strText.IndexOf(item2, startIndex);
                textIndex += lastIndex + ",";
                startIndex = lastIndex + 1;
            }
            text.Add(new XAttribute("TextIndex", textIndex));
            #endregion

            // The effect is read as a DropShadowEffect; its colour, depth, blur, opacity and
            // direction are written.
            if (eleTextbox.richTextBox.Effect != null)
            {
                text.Add(new XAttribute("effect-color", (eleTextbox.richTextBox.Effect as DropShadowEffect).Color));
                text.Add(new XAttribute("effect-shadowDepth", (eleTextbox.richTextBox.Effect as DropShadowEffect).ShadowDepth));
                text.Add(new XAttribute("effect-blurRadius", (eleTextbox.richTextBox.Effect as DropShadowEffect).BlurRadius));
                text.Add(new XAttribute("effect-opacity", (eleTextbox.richTextBox.Effect as DropShadowEffect).Opacity));
                text.Add(new XAttribute("effect-direction", (eleTextbox.richTextBox.Effect as DropShadowEffect).Direction));
            }


            m_viewbox.Add(text);
            // The text element took the current value, so the counter moves on and the first tspan
            // gets the next one.
            m_count++;

            // Only Run inlines directly inside a Paragraph produce tspan elements. The other
            // inline branches and the List, Table and Section blocks add nothing, so text held
            // inside a Span, Bold, Hyperlink and the like is not written.
            var Blocks = eleTextbox.richTextBox.Document.Blocks.ToList();
            List<double> listIndent = new List<double>();
            List<double> listLeft = new List<double>();
            foreach (var block in Blocks)
            {
                if (block is Paragraph)
                {
                    var paragraph = block as Paragraph;
                    var paraTextIndent = paragraph.TextIndent;
                    var Margintt = paragraph.Margin;
                    // Stores one indent and one left margin per Paragraph, in block order, for the
                    // textindent and textmarginleft attributes built after the loop.
                    listIndent.Add(paraTextIndent);
                    double marginLeft = 0;
                    try
                    {
                        marginLeft = Margintt.Left;
                    }
                    catch
                    {
                        marginLeft = 0;
                    }
                    listLeft.Add(marginLeft);
                    foreach (var item in paragraph.Inlines)
                    {
                        if (item is Run)
                        {
                            var textBlock = item as Run;
                            var eleSpan = new XElement(m_svg + "tspan");
                            // Empty runs and runs holding only \r are skipped and use up no id.
                            if (textBlock.Text != "" && textBlock.Text != "\r")
                            {


                                eleSpan.Add(new XAttribute("id", "tspan" + m_count));
                                // A gradient foreground is stored as its first and last stop
                                // colours, an image brush as its ImageSource string, and any other
                                // brush by its string form.
                                if (textBlock.Foreground is LinearGradientBrush)
                                {
                                    eleSpan.Add(new XAttribute("fill-start", (textBlock.Foreground as LinearGradientBrush).GradientStops.First().Color));
                                    eleSpan.Add(new XAttribute("fill-end", (textBlock.Foreground as LinearGradientBrush).GradientStops.Last().Color));
                                }
                                else if (textBlock.Foreground is ImageBrush)
                                {
                                    eleSpan.Add(new XAttribute("fill-image", (textBlock.Foreground as ImageBrush).ImageSource.ToString()));
                                }
                                else if (textBlock.Foreground != null)
                                {
                                    eleSpan.Add(new XAttribute("fill", textBlock.Foreground));
                                }
                                // The run's text appears both as an attribute and as the element's
                                // content.
                                eleSpan.Add(new XAttribute("Text", textBlock.Text));
                                eleSpan.Add(new XAttribute("font-family", textBlock.FontFamily));
                                eleSpan.Add(new XAttribute("font-size", textBlock.FontSize));
                                eleSpan.Add(new XAttribute("font-stretch", textBlock.FontStretch));
                                eleSpan.Add(new XAttribute("font-style", textBlock.FontStyle));
                                eleSpan.Add(new XAttribute("font-weight", textBlock.FontWeight));
                                eleSpan.Add(new XAttribute("vertical-align", textBlock.BaselineAlignment));
                                // Only the first decoration's Location is kept, such as Underline;
                                // with no decoration the value is an empty string.
                                eleSpan.Add(new XAttribute("text-decoration", (textBlock.TextDecorations != null && textBlock.TextDecorations.Count != 0) ? textBlock.TextDecorations[0].Location.ToString() : ""));

                                if (textBlock.Background != null)
                                {
                                    eleSpan.Add(new XAttribute("highlighter", (textBlock.Background != null ? textBlock.Background.ToString() : "transparent")));
                                }
                                eleSpan.Add(textBlock.Text);
                                text.Add(eleSpan);
                                // Each written run uses one id suffix.
                                m_count++;
                            }
                        }
                        else if (item is Span)
                        {

                        }
                        else if (item is Bold)
                        {

                        }
                        else if (item is Italic)
                        {

                        }
                        else if (item is Underline)
                        {

                        }
                        else if (item is Hyperlink)
                        {

                        }
                        else if (item is LineBreak)
                        {

                        }
                        else if (item is InlineUIContainer)
                        {

                        }
                        else if (item is Floater)
                        {

                        }
                        else if (item is Figure)
                        {

                        }
                    }
                }
                else if (block is List)
                {
                    List listForBlock = block as List;
                    var _list = listForBlock.ListItems.FirstListItem.List;
                }
                else if (block is Table)
                {

                }
                else if (block is Section)
                {

                }
            }
            // Values are joined with commas, leaving a trailing comma: two paragraphs with margins
            // 0 and 20 give "0,20,".
            string textmarginleft = "";
            foreach (var item in listLeft)
            {
                textmarginleft += item + ",";
            }
            text.Add(new XAttribute("textmarginleft", textmarginleft));

            // One entry per Paragraph, matching textmarginleft position for position.
            string textIndent = "";
            foreach (var item in listIndent)
            {
                textIndent += item + ",";
            }
            text.Add(new XAttribute("textindent", textIndent));
        }
        /// <summary>
        /// Writes a table node as a text-table element with its colours and one tspan per non-empty
        /// cell. Everything runs inside a catch that swallows failures.
        /// </summary>
        private void SaveTextTableNode(UIElement element)
        {
            // Any exception ends the method quietly. Depending on where it happens, the table
            // element may already be in the page without all of its cells, and the caller still
            // advances m_count.
            try
            {
                TextTableNode eleTextTable = element as TextTableNode;
                XElement texttable = new XElement(m_svg + "text-table",
                               new XAttribute("id", "text-table" + m_count),
                               new XAttribute("x", eleTextTable.bound.X),
                               new XAttribute("y", eleTextTable.bound.Y),
                               new XAttribute("width", eleTextTable.Width),
                               new XAttribute("height", eleTextTable.Height),
                               new XAttribute("row", eleTextTable.tableRowNum),
                               new XAttribute("col", eleTextTable.tableColumnNum),
                               new XAttribute("background", eleTextTable.tableBackGround),
                               new XAttribute("borderbrush", eleTextTable.tableBorderBrush));
                // Without a style, the four colour attributes are written empty, so both branches
                // produce the same set of attributes.
                if (eleTextTable.curStyle != null)
                {
                    texttable.Add(new XAttribute("headcolor", eleTextTable.curStyle.headColor));
                    texttable.Add(new XAttribute("linecolor", eleTextTable.curStyle.lineColor));
                    texttable.Add(new XAttribute("innerClolor1", eleTextTable.curStyle.backColor));
                    if (eleTextTable.curStyle.backColor2 != null)
                        texttable.Add(new XAttribute("innerClolor2", eleTextTable.curStyle.backColor2));
                    else
                        texttable.Add(new XAttribute("innerClolor2", ""));
                }
                else
                {
                    texttable.Add(new XAttribute("headcolor", ""));
                    texttable.Add(new XAttribute("linecolor", ""));
                    texttable.Add(new XAttribute("innerClolor1", ""));
                    texttable.Add(new XAttribute("innerClolor2", ""));
                }

                // Same TextIndex encoding as SaveTextBoxNode.
                var arrayContent = eleTextTable.strText.Replace("\r", "").ToList();
                string textIndex = "";
                int startIndex = 0;
                foreach (var item2 in arrayContent)
                {
                    var lastIndex = eleTextTable.strText.IndexOf(item2, startIndex);
                    textIndex += lastIndex + ",";
                    startIndex = lastIndex + 1;
                }
                texttable.Add(new XAttribute("TextIndex", textIndex));

                m_viewbox.Add(texttable);
                // Together with the caller's own step afterwards, a table that gets this far uses
                // two id suffixes.
                m_count++;
                #region 保存单元格内容
                // Cells are read from the Table that holds the box's current selection start. If
                // the selection is not inside a table, the element is kept with no cells.
                var table = TextTableNode.TryFindParent<Table>(eleTextTable.richTextBox.Selection.Start.Parent);
                if (table == null)
                {
                    return;
                }

                // Only the first row group is read, indexed up to tableRowNum rows and
                // tableColumnNum columns. A smaller table throws, and the catch below ends the
                // method.
                TableRowGroup trg = table.RowGroups[0];
                for (int i = 0; i < eleTextTable.tableRowNum; i++)
                {
                    TableRow tr = trg.Rows[i];
                    for (int j = 0; j < eleTextTable.tableColumnNum; j++)
                    {
                        // Cell ids take the form "row,column"; the second row's third cell is
                        // "1,2".
                        XElement eleCell = new XElement(m_svg + "tspan",
                                    new XAttribute("id", i + "," + j));
                        TableCell tc = tr.Cells[j];
                        TextRange tx = new TextRange(tc.ElementStart, tc.ElementEnd);
                        // The cell's text without '\r', taken as a copy so the live cell keeps its
                        // content and formatting.
                        string text = tx.Text.Replace("\r", "");

                        // Empty cells get no tspan, so a tspan's id, not its position among the
                        // tspans, tells which cell it belongs to.
                        if (text != "" && text != "\r")
                        {

                            eleCell.Add(new XAttribute("Text", text));
                            eleCell.Add(new XAttribute("font-family", tc.FontFamily));
                            eleCell.Add(new XAttribute("font-size", tc.FontSize));
                            eleCell.Add(new XAttribute("font-stretch", tc.FontStretch));
                            eleCell.Add(new XAttribute("font-style", tc.FontStyle));
                            eleCell.Add(new XAttribute("font-weight", tc.FontWeight));
                            eleCell.Add(new XAttribute("alignment", tc.TextAlignment));
                            eleCell.Add(text);
                            texttable.Add(eleCell);
                        }
                    }
                }
                #endregion
            }
            catch (Exception)
            {
                return;
            }
        }


        private void SaveTrapezoidNode(UIElement element)
        {
            TrapezoidNode trapezoid = element as TrapezoidNode;
            // rightTopPointRadio sets, as a fraction of the width, where the top edge ends, while
            // the bottom spans the full width: bound (0, 0, 100, 50) with 0.6 gives "M0 0L60 0L100
            // 50L0 50Z".
            string d = string.Format("M{0} {1}L{2} {3}L{4} {5}L{6} {7}Z", trapezoid.bound.X, trapezoid.bound.Y, trapezoid.bound.X + trapezoid.bound.Width * trapezoid.rightTopPointRadio, trapezoid.bound.Y,
                trapezoid.bound.X + trapezoid.bound.Width, trapezoid.bound.Y + trapezoid.bound.Height, trapezoid.bound.X, trapezoid.bound.Y + trapezoid.bound.Height);
            XElement eleTrapezoid = new XElement(m_svg + "shape-path",
                             new XAttribute("d", d));
            SaveShapeBaseElement(trapezoid, eleTrapezoid, "shape-path-color", "shape-path-color" + m_count);
        }

        private void SaveTriangleNode(UIElement element)
        {
            TriangleNode triangle = element as TriangleNode;
            // The apex sits at the top middle and the base along the bottom: bound (0, 0, 100, 80)
            // gives "M50 0L0 80L100 80Z".
            string d = string.Format("M{0} {1}L{2} {3}L{4} {5}Z", (triangle.bound.X + triangle.bound.Width / 2), triangle.bound.Y, triangle.bound.X, triangle.bound.Y + triangle.bound.Height,
                                        triangle.bound.X + triangle.bound.Width, triangle.bound.Y + triangle.bound.Height);
            XElement eleTriangle = new XElement(m_svg + "shape-path",
                             new XAttribute("d", d));
            SaveShapeBaseElement(triangle, eleTriangle, "shape-path-color", "shape-path-color" + m_count);
        }

        /// <summary>
        /// Video writer used only by SaveFile; SySaveFile writes videos inline.
        /// </summary>
        private void SaveVideoNode(UIElement element)
        {
            VideoNode video = element as VideoNode;
            XElement eleVideo = new XElement(m_svg + "video");

            // The href name comes from the MediaElement's Source, while Pack copies
            // video.filePath. The check below looks for the Source name, so differing names leave
            // the video out.
            string MediaElemt = (video.FindName("myVideo") as MediaElement).Source.OriginalString;
            string fileName = Path.GetFileName(MediaElemt);

            // Video, audio and flash entries are written when their file is in the packed Media folder.
            Pack(video.filePath, "Media\\");
            if (!File.Exists(FileAddressPath + "Media\\" + fileName))
            {
                // After an early return the caller still advances m_count, so the unused id suffix
                // is not given to the next element.
                return;
            }

            eleVideo.Add(new XAttribute("id", "video" + m_count));
            eleVideo.Add(new XAttribute(m_xlink + "href", "Media\\" + fileName));




            // Position and size are added through SetAttributes, as for audio and flash.
            SetAttributes(video, eleVideo);





            m_viewbox.Add(eleVideo);



            XElement ElementItem = new XElement(m_iwb + "item",
                                         new XAttribute("source", "video" + m_count));
            m_xRoot.Add(ElementItem);

        }

        /// <summary>
        /// Copies the file a node shows into the folder that is packed, under the name its entry
        /// gives; a file that is missing or already there is left.
        /// </summary>
        private void Pack(string source, string folder)
        {
            // CreateDirectory does nothing when the folder already exists, so Pack can be called
            // for every node.
            Directory.CreateDirectory(FileAddressPath + folder);
            if (File.Exists(source) && !File.Exists(FileAddressPath + folder + Path.GetFileName(source)))
                File.Copy(source, FileAddressPath + folder + Path.GetFileName(source));
        }

        /// <summary>
        /// Audio writer used by both save methods; it follows the same copy-then-check steps as
        /// SaveVideoNode.
        /// </summary>
        private void SaveAudioNode(UIElement element)
        {
            AudioNode audio = element as AudioNode;
            XElement eleAudio = new XElement(m_svg + "audio");

            // Audio nodes expose their player under the name myVideo too, and the file name is
            // taken from that player's Source.
            string AudioSource = (audio.FindName("myVideo") as MediaElement).Source.OriginalString;
            string fileName = Path.GetFileName(AudioSource);
            Pack(audio.filePath, "Media\\");

            if (!File.Exists(FileAddressPath + "Media\\" + fileName))
            {
                return;
            }

            eleAudio.Add(new XAttribute("id", "audio" + m_count));
            eleAudio.Add(new XAttribute(m_xlink + "href", "Media\\" + fileName));

            SetAttributes(audio, eleAudio);

            m_viewbox.Add(eleAudio);

            XElement ElementItem = new XElement(m_iwb + "item",
                                         new XAttribute("source", "audio" + m_count));
            m_xRoot.Add(ElementItem);
        }

        /// <summary>
        /// Flash writer used only by SaveFile.
        /// </summary>
        private void SaveFlashNode(UIElement element)
        {
            FlashNode flash = element as FlashNode;
            XElement eleFlash = new XElement(m_svg + "flash");
            // CloudAddress is both the file copied and the source of the href name, so, unlike
            // video and audio, the two names cannot differ.
            string fileName = Path.GetFileName(flash.CloudAddress);

            m_newFlashFile = string.Format(FileAddressPath + "Media\\");
            Pack(flash.CloudAddress, "Media\\");

            if (!File.Exists(FileAddressPath + "Media\\" + fileName))
            {
                return;
            }

            eleFlash.Add(new XAttribute("id", "flash" + m_count));
            eleFlash.Add(new XAttribute(m_xlink + "href", "Media\\" + fileName));

            SetAttributes(flash, eleFlash);
            m_viewbox.Add(eleFlash);

            XElement ElementItem = new XElement(m_iwb + "item",
                                        new XAttribute("source", "flash" + m_count));
            m_xRoot.Add(ElementItem);
        }



        /// <summary>
        /// 图形基类Shape
        /// </summary>
        /// <param name="shapeBase"></param>
        /// <param name="element"></param>
        /// <param name="classType"></param>
        private void SaveShapeBaseElement(ShapeBase shapeBase, XElement element, string classType, string id)
        {
            // fillColor gives the default fill. For filled shapes, a non-gradient path.Fill
            // overwrites it further down.
            if (shapeBase.fillColor == null)
            {
                element.Add(new XAttribute("fill", String.Empty));
            }
            else
            {
                // Colour strings are expected in #AARRGGBB form; Substring(3, 6) keeps RRGGBB, so
                // "#FF336699" becomes "#336699".
                element.Add(new XAttribute("fill", "#" + shapeBase.fillColor.ToString().Substring(3, 6)));
            }
            element.Add(new XAttribute("id", id));
            // pathclass records the node's runtime type name, such as TriangleNode.
            element.Add(new XAttribute("pathclass", shapeBase.GetType().Name));
            element.Add(new XAttribute("stroke", "#" + shapeBase.strokeColor.ToString().Substring(3, 6)));
            // The alpha byte (0..255) as a fraction, which the opener multiplies by 255 again.
            // Example: "#80FF0000" has alpha 0x80 = 128, written as 128 / 255.0 = 0.50196...
            element.Add(new XAttribute("stroke-opacity", Convert.ToInt32(shapeBase.strokeColor.ToString().Substring(1, 2), 16) / 255.0));
            element.Add(new XAttribute("stroke-Width", shapeBase.path.StrokeThickness));
            element.Add(new XAttribute("stroke-dasharray", shapeBase.path.StrokeDashArray));
            element.Add(new XAttribute("stroke-startlinecap", shapeBase.path.StrokeStartLineCap));
            // Lines and arrows get endpoints instead of fill data; every other shape gets gradient
            // or solid fill details from path.Fill.
            if ((!(shapeBase is LineNode)) && (!(shapeBase is ArrowNode)))
            {
                if (shapeBase.path.Fill is LinearGradientBrush)
                {
                    // A gradient is reduced to its first and last stop colours plus the brush's
                    // own Opacity.
                    element.Add(new XAttribute("fill-start", (shapeBase.path.Fill as LinearGradientBrush).GradientStops.First().Color));
                    element.Add(new XAttribute("fill-end", (shapeBase.path.Fill as LinearGradientBrush).GradientStops.Last().Color));
                    element.Add(new XAttribute("fill-opacity", shapeBase.path.Fill.Opacity));
                }
                else if (shapeBase.path.Fill != null)
                {
                    // SetAttributeValue replaces the fill already written from fillColor; adding a
                    // second attribute named fill would make XElement throw.
                    element.SetAttributeValue("fill", "#" + shapeBase.path.Fill.ToString().Substring(3, 6));
                    // The brush alpha as a fraction, as for the stroke opacity.
                    element.Add(new XAttribute("fill-opacity", Convert.ToInt32(shapeBase.path.Fill.ToString().Substring(1, 2), 16) / 255.0));

                }
            }
            else
            {
                if (shapeBase is LineNode)
                {
                    // Only LineNode carries an end-top style, which is written by its enum name.
                    element.Add(new XAttribute("endtopstyle", Enum.GetName(typeof(EnumEndTopType), ((LineNode)shapeBase).endTopStyle)));
                }
                // Arrows and lines both get their start and end points.
                element.Add(new XAttribute("startpointx", shapeBase.startPoint.X));
                element.Add(new XAttribute("startpointy", shapeBase.startPoint.Y));
                element.Add(new XAttribute("endpointx", shapeBase.endPoint.X));
                element.Add(new XAttribute("endpointy", shapeBase.endPoint.Y));
            }

            // Line join is left out for lines, arrows and ellipses.
            if ((!(shapeBase is LineNode)) && (!(shapeBase is ArrowNode)) && (!(shapeBase is EllipseNode)))
            {
                element.Add(new XAttribute("stroke-linejoin", shapeBase.path.StrokeLineJoin));
            }
            if (shapeBase.path.Effect != null)
            {
                element.Add(new XAttribute("effect-color", (shapeBase.path.Effect as DropShadowEffect).Color));
                element.Add(new XAttribute("effect-shadowDepth", (shapeBase.path.Effect as DropShadowEffect).ShadowDepth));
                element.Add(new XAttribute("effect-blurRadius", (shapeBase.path.Effect as DropShadowEffect).BlurRadius));
                element.Add(new XAttribute("effect-opacity", (shapeBase.path.Effect as DropShadowEffect).Opacity));
                element.Add(new XAttribute("effect-direction", (shapeBase.path.Effect as DropShadowEffect).Direction));
            }

            // Children must be non-empty, because Children[0] is read unconditionally. When that
            // child is a Rectangle, its top margin, its opacity, and the first stop offset of its
            // opacity mask are stored; the mask must be a LinearGradientBrush here.
            if (shapeBase.Children[0].GetType().Name == "Rectangle")
            {
                System.Windows.Shapes.Rectangle rect = shapeBase.Children[0] as System.Windows.Shapes.Rectangle;
                element.Add(new XAttribute("opacitymask-offset", rect.Margin.Top));
                element.Add(new XAttribute("opacitymask-colchange", (rect.OpacityMask as LinearGradientBrush).GradientStops.First().Offset));
                element.Add(new XAttribute("opacitychange", rect.Opacity));
            }

            m_viewbox.Add(element);

            // Item entries get a class only when classType is non-empty; in both branches the
            // item's source equals the element's id.
            if (classType != "")
            {
                XElement ElementItem = new XElement(m_iwb + "item",
                                           new XAttribute("source", id),
                                           new XAttribute("class", classType)
                                          );
                m_xRoot.Add(ElementItem);
            }
            else
            {
                XElement ElementItem = new XElement(m_iwb + "item",
                                          new XAttribute("source", id));
                m_xRoot.Add(ElementItem);
            }
        }


        /// <summary>
        /// 设置附件属性
        /// </summary>
        /// <param name="element"></param>
        /// <param name="xElement"></param>
        private void SetAttributes(UserControl element, XElement xElement)
        {
            // Position comes from the InkCanvas Left and Top attached properties and size from
            // Width and Height, so a node whose position was never set writes NaN.
            xElement.Add(new XAttribute("x", InkCanvas.GetLeft(element)));
            xElement.Add(new XAttribute("y", InkCanvas.GetTop(element)));
            xElement.Add(new XAttribute("width", element.Width));
            xElement.Add(new XAttribute("height", element.Height));
        }

        /// <summary>
        /// GetPenType
        /// </summary>
        /// <param name="stroke"></param>
        /// <returns></returns>
        public string GetPenType(Stroke stroke)
        {
            // The results feed the caller's stroke attributes. m_image_href and m_stroke_width are
            // reset for every stroke and changed only by the branches that need them, so
            // watercolour and plain pens keep the raw width and an empty href.
            m_image_href = string.Empty;
            // 图片类型的笔
            m_stroke_width = stroke.DrawingAttributes.Width;

            //  毛笔,计算笔宽度系数
            if (stroke is ChinesebrushStroke)
            {
                // A brush stroke's width is divided by 2.5, so a width of 10 is written as 4.
                m_stroke_width = stroke.DrawingAttributes.Width / 2.5;
                return EnumTeachingType.BrushPen.ToString();
            }
            // 自定义形状笔
            else if (stroke is ObjectPen)
            {
                // Object and textured pens divide the width by 5, so a width of 10 is written as
                // 2.
                m_stroke_width = stroke.DrawingAttributes.Width / 5;

                BitmapImage bitmapImage = (BitmapImage)(stroke as ObjectPen)._ImageSource;
                // The brush image's UriSource string is the key used to avoid saving an image
                // twice.
                string t_fileName = bitmapImage.UriSource.ToString();

                bool isExist = false;
                // list_image_href lasts as long as the instance, so an image recorded during an
                // earlier save is referenced by its stored name and not written again.
                foreach (KeyValuePair<string, string> kvp in list_image_href)
                {
                    if (kvp.Key == t_fileName)
                    {
                        isExist = true;
                        t_fileName = kvp.Value;
                        break;
                    }
                }

                // 保存图片,避免重复保存
                if (!isExist)
                {
                    m_newImagesFile = string.Format(FileAddressPath + "Images\\");
                    if (!Directory.Exists(m_newImagesFile))
                    {
                        Directory.CreateDirectory(m_newImagesFile);
                    }
                    // 以时间戳的形式保存图片
                    String imageName = "BRUSH_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + list_image_href.Count + ".png";
                    // The name is BRUSH_ plus a time stamp to the second and the map's current
                    // size. Two images saved within the same second therefore still differ, ending
                    // in _0.png and then _1.png.
                    CommonMethod.SaveBitmapImageIntoFile(bitmapImage, m_newImagesFile + imageName);
                    // 保存当前笔的url到Url集合
                    list_image_href.Add(t_fileName, imageName);

                    // 更新Url
                    t_fileName = imageName;
                }
                m_image_href = t_fileName;
                return EnumTeachingType.ObjectPen.ToString();
            }
            else if (stroke is TexturedPen)
            {
                m_stroke_width = stroke.DrawingAttributes.Width / 5;

                BitmapImage bitmapImage = (BitmapImage)((stroke as TexturedPen)._ImageBrush.ImageSource);
                string t_fileName = bitmapImage.UriSource.ToString();

                bool isExist = false;
                // Textured pens share the object pens' map and naming, so the same image is stored
                // once for both pen kinds.
                foreach (KeyValuePair<string, string> kvp in list_image_href)
                {
                    if (kvp.Key == t_fileName)
                    {
                        isExist = true;
                        t_fileName = kvp.Value;
                        break;
                    }
                }

                if (!isExist)
                {
                    m_newImagesFile = string.Format(FileAddressPath + "Images\\");
                    if (!Directory.Exists(m_newImagesFile))
                    {
                        Directory.CreateDirectory(m_newImagesFile);
                    }
                    String imageName = "BRUSH_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + list_image_href.Count + ".png";
                    CommonMethod.SaveBitmapImageIntoFile(bitmapImage, m_newImagesFile + imageName);
                    // 保存当前笔的url到Url集合
                    list_image_href.Add(t_fileName, imageName);
                    t_fileName = imageName;
                }
                // 更新Url
                m_image_href = t_fileName;
                return EnumTeachingType.TexturedPen.ToString();
            }
            // 七彩笔
            else if (stroke is WatercolorPen)
            {
                // Watercolour pens return with the raw width and no image.
                return EnumTeachingType.WatercolorPen.ToString();
            }
            else if (stroke != null)
            {
                // Order matters: the specialised pen classes are tested first, so only the
                // remaining strokes reach the highlighter and tip-shape checks.
                if (stroke.DrawingAttributes.IsHighlighter == true)
                {
                    return EnumTeachingType.FluorPen.ToString();
                }
                else
                {
                    // A tip whose height and width differ marks a marker pen; a tip with equal
                    // sides is a pencil.
                    if (stroke.DrawingAttributes.Height != stroke.DrawingAttributes.Width)
                    {
                        return EnumTeachingType.MarkerPen.ToString();
                    }
                    else
                    {
                        return EnumTeachingType.PencilPen.ToString();
                    }
                }
            }
            else
                return string.Empty;
        }
        #endregion

    }
}

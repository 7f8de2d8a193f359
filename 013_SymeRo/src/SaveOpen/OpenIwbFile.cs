/*
 * Loads a zipped document of drawing pages: it extracts the archive into a timestamped temporary
 * folder, runs FormatIboardToXml on it, reads document.xml and rebuilds every page on the canvas.
 * OpenFile drives the flow. ReadPageNode decides whether unsaved work must be saved first.
 * ReadPageSet recreates the pages and sends each child element through ReadElement to a reader for
 * that element kind. The readers share mutable fields: ReadParentNode and ReadParentStrokeNode
 * leave style values and the current page in fields that the next reader consumes, and the
 * background reader sets the ratios that scale every stored coordinate to the current page size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using DrawView_UIResource;
using System.Threading;
using SymeRo.DrawViewPage;
using SymeRo.DrawViewShape;
using System.Xml;
using SymeRo.CustomControl;
using SymeRo.DrawViewMedia;
using SymeRo.TeachingModel;
using SymeRo.RecoderAction;
using DrawView_CommonLib;
using SymeRo.TextNode;
using SymeRo.LoginWin;
using SymeRo.DrawViewTable;

namespace SymeRo.SaveOpen
{
    /// <summary>
    /// Holds the state of one open operation: the extraction folder, the parsed XML, the scale
    /// ratios and the style values passed from one element reader to the next. Style fields are
    /// overwritten only when an attribute is present. A value read for one element can therefore
    /// carry into later elements, unless ReadElement clears it before the next element.
    /// </summary>
    public class OpenIwbFile
    {

        #region 成员字段

        /// <summary>
        /// 0 runs the unsaved-work check in ReadPageNode before loading, 1 loads pages at once, and
        /// any other value makes ReadPageNode load nothing.
        /// </summary>
        int fileType = 0;//打开文件的类型
        /// <summary>
        /// Extraction folder of the current open, ending in a backslash; every media path is built
        /// from it and checked against it by GetTempFilePath.
        /// </summary>
        string m_tempFiles = "";
        /// <summary>
        /// Parsed document.xml, kept so that the background and path readers can search the whole
        /// document for bg and path elements.
        /// </summary>
        XmlDocument m_doc;

        /// <summary>
        /// Progress window shown only while the current work is saved to the login address before
        /// the new file is read.
        /// </summary>
        private WaitLoading waitLoading;  //加载过度
        /// <summary>
        /// Progress window shown for the whole of OpenFile; it is closed both after success and in
        /// the catch.
        /// </summary>
        private WaitLoading load;
        /// <summary>
        /// Fallback colour for a shape with no stroke or fill colour; ReadLineNode also writes it
        /// into m_shapeFillColor.
        /// </summary>
        private string m_defaultColors = "#FFFF0000";
        /// <summary>
        /// Fallback stroke width text, parsed with Double.Parse when neither the element nor an
        /// enclosing group gives a width.
        /// </summary>
        private string m_defaultWidth = "3.0";
        /// <summary>
        /// Page that the shape readers add to; ReadParentNode and ReadParentStrokeNode set it to
        /// PageManager's curPageNode, so one of them must run before it is used.
        /// </summary>
        PageNode m_curPage = null;
        /// <summary>
        /// Two hex digits of alpha, placed before the six RGB digits of m_stroke to build
        /// m_shapeStroke.
        /// </summary>
        string m_strokeOpacity = string.Empty;
        string m_stroke = string.Empty;
        /// <summary>
        /// Two hex digits of alpha, placed before the six RGB digits of m_fill to build the solid
        /// fill brush.
        /// </summary>
        string m_fillOpacity = string.Empty;
        string m_fill = string.Empty;
        /// <summary>
        /// Stroke width text from the width attribute; ReadElement clears it before each element,
        /// so it never carries over between elements.
        /// </summary>
        string m_width = string.Empty;
        string m_dashArray = string.Empty;
        string m_lineCap = string.Empty;
        string m_lineJoin = string.Empty;
        /// <summary>
        /// Raw transform attribute text that ShapeTransform parses; ReadElement clears it before
        /// each element.
        /// </summary>
        string m_trans = string.Empty;
        /// <summary>
        /// ARGB stroke colour text built by ReadParentNode; empty when no stroke attribute has been
        /// seen yet.
        /// </summary>
        string m_shapeStroke = string.Empty;
        /// <summary>
        /// Text of the fillColor attribute; only ReadLineNode uses it.
        /// </summary>
        string m_shapeFillColor = string.Empty;
        /// <summary>
        /// Brush passed as fillColor to shapes: a solid ARGB brush, or a vertical linear gradient
        /// when both gradient colours are given.
        /// </summary>
        Brush m_shapeFill = null;

        /// <summary>
        /// Set to false when the user cancels the save prompt, when the save dialog returns no
        /// name, or when the save fails; OpenFile then leaves the course name text box as it is.
        /// </summary>
        bool resetCourseName = true;//重置课程名称
        InkCanvas inkEdit;//临时存储笔迹的画布
        /// <summary>
        /// Last non-empty bg imageref; an image background whose imageref is empty reuses it.
        /// </summary>
        string Image = "";//打开时存储背景，用于保存背景为图片时，路径的不完整
        string temporaryFill = "";//临时存储fillColor，解决矩形粗看出来发黑加载时，先是白色，后变成灰色的问题

        /// <summary>
        /// Attributes of the current stroke element, filled by ReadParentStrokeNode and consumed by
        /// ReadStrokeNode and CreateStroke.
        /// </summary>
        string stroke_id = string.Empty;
        string stroke_type = string.Empty;
        string stroke_locked = string.Empty;
        string stroke_visible = string.Empty;
        string stroke_uclone = string.Empty;
        string stroke_width = string.Empty;
        string stroke_color = string.Empty;
        string stroke_imagehref = string.Empty;

        /// <summary>
        /// Values taken from the children of a stroke element; each keeps the previous stroke's
        /// value when its attribute is absent.
        /// </summary>
        string stroke_start = string.Empty;
        string stroke_end = string.Empty;
        string stroke_Type = string.Empty;
        string stroke_points = string.Empty;
        /// <summary>
        /// EnumEndTopType name for a line's end style, read from the endTopType attribute; it
        /// persists until another element supplies that attribute.
        /// </summary>
        string endTop_Style = string.Empty;

        /// <summary>
        /// Current page size divided by the page size stored in the file, set per page entry by the
        /// background reader and multiplied into stored coordinates. Example: a page 1920 wide with
        /// a stored width of 960 gives 2, so a stored x of 100 is placed at 200. Both values are 0
        /// until the first pageSet is read.
        /// </summary>
        double ratio_width = 0;//记录打开iwb时比例
        double ratio_height = 0;
        /// <summary>
        /// Counts page entries since the start or since the last matched background; a value of 1
        /// marks the entry whose image background also becomes DrawView's default.
        /// </summary>
        int pagesRead;
        #endregion

        #region 打开文件
        /// <summary>
        /// 打开知识库文件
        /// </summary>
        /// <param name="fileName"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OpenFile(string fileName, int type = 0, string locality = "") //打开文件
        {
            try
            {

                // The timestamp names the extraction folder, so each open unpacks into its own
                // directory under s_TempFilePath.
                DrawView.GetInstance().OpenTime = DateTime.Now.ToString(("yyyyMMddhhmmss"));
                // The loading window is shown before any work and kept topmost while the pages are
                // built.
                load = new WaitLoading();
                load.TextName.Text = Application.Current.FindResource("OpenIwbFileStr6").ToString(); //打开课件文件中......
                load.Topmost = true;
                load.Show();
                DrawView.GetInstance().m_OpenLocal = fileName;
                // ReadPageNode reads this later to choose between asking to save and loading
                // straight away.
                fileType = type;
                m_tempFiles = CommonVariable.s_TempFilePath + @"\" + DrawView.GetInstance().OpenTime + @"\";
                // Unpacks the whole archive. A failure here, in the conversion or in loading the
                // XML goes to the catch below, which leaves one blank page.
                ZipFile.ExtractToDirectory(fileName, m_tempFiles);
                // Runs on the extraction folder before document.xml is read, so the readers see
                // its result.
                FormatIboardToXml.Convert(m_tempFiles);
                string sPath = Path.Combine(m_tempFiles, "document.xml");
                m_doc = new XmlDocument();
                // With no resolver, XmlDocument does not fetch external entities or DTDs that the
                // file refers to.
                m_doc.XmlResolver = null;
                m_doc.Load(sPath);
                // Every pages element in the document; ReadPageSet treats each one as a page.
                XmlNodeList nodelist = m_doc.GetElementsByTagName("pages");

                // May return without loading anything, for example when the user cancels or the
                // save fails; the calls after it still run and turn to page 1.
                ReadPageNode(nodelist);
                if (resetCourseName)
                {
                    // The course name comes from the caller's locality text, or from the file name
                    // without its extension when locality is empty; for example, a file named
                    // Lesson3.iwb gives Lesson3.
                    if (string.IsNullOrEmpty(locality))
                        ExcuteMenuCommand.GetInstance(null).mainMenu.tbCourseName.Text = Path.GetFileNameWithoutExtension(fileName);
                    else
                        ExcuteMenuCommand.GetInstance(null).mainMenu.tbCourseName.Text = locality;
                }
                // Shows the first page and scrolls the page thumbnail list back to the top.
                PageManager.GetInstance().PageTurning(1);
                ((ScrollViewer)ExcutePageManageCommand.GetInstance(null).pageManage.scroller).ScrollToTop();
                load.Close();
                // Runs after the loading window is closed, once all pages and their thumbnails
                // exist.
                DrawView.GetInstance().FlushMemory();


                DirectoryInfo di = new DirectoryInfo(CommonVariable.s_TempFilePath + @"\");
                DirectoryInfo[] dirs = di.GetDirectories();
                // When the temp root holds more than one folder, a worker thread hands the root
                // and this open's folder to DrawView.ChildDeleteDir once no cloud save is running.
                if (dirs.Length > 1)
                {
                    Thread thread = new Thread(ChildDeleteDir);
                    thread.Start();
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening ends here: it is logged, the loading window is closed
                // and an error message is shown through the dispatcher. The pages are then
                // replaced with a single new blank page.
                DrawViewLog.WriteLog(ex.ToString());
                load.Close();
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBoxEx.TimeShow(Application.Current.FindResource("ExcuteFileCommandsStr39").ToString());
                }));
                PageManager.GetInstance().RemovePage();
                PageManager.GetInstance().AddPage();

            }
        }

        /// <summary>
        /// Runs on a worker thread. It re-reads IsSaveCloud in a loop until it is false, then calls
        /// DrawView.ChildDeleteDir with the temp root and this open's extraction folder.
        /// Dispatcher.Invoke runs that call on the application's dispatcher thread and blocks the
        /// worker until the call returns.
        /// </summary>
        private void ChildDeleteDir()
        {
            bool flg = true;
            while (flg)
            {
                if (!DrawView.GetInstance().IsSaveCloud)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        DrawView.GetInstance().ChildDeleteDir(CommonVariable.s_TempFilePath + @"\", m_tempFiles);
                    }));
                    flg = false;
                    break;
                }
            }
        }

        /// <summary>
        /// 读取每一页画布内的元素
        /// </summary>
        /// <param name="pages"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadPageNode(XmlNodeList pages)
        {
            try
            {
                // For fileType 0, when DrawView reports m_IsSaveLocal, the pages load at once;
                // otherwise unsaved edits are looked for and the user is asked before anything is
                // replaced.
                if (fileType == 0)
                {
                    // A new Button serves only as the FindResource lookup point for the prompt
                    // text.
                    Button button = new Button();
                    //是否需要保存文档
                    var isSaveFile = button.FindResource("peopleMainWinStr37").ToString(); //您正在编辑的文档尚未保存，现在保存吗？   
                    var saveForward = button.FindResource("lessonGardenStr24").ToString();//课件已打开

                    if ((DrawView.GetInstance().m_IsSaveLocal))
                    {
                        ReadPageSet(pages);
                        DrawView.GetInstance().m_IsSaveLocal = false;
                    }
                    else
                    {
                        // A text box on any page whose RichTextBox can still undo counts as an
                        // unsaved edit.
                        var haveNote = false;
                        foreach (var item in PageManager.GetInstance().pageList)
                        {
                            foreach (var child in item.cacheLayer.Children)
                            {
                                if (child is TextBoxNode)
                                {
                                    if (((TextBoxNode)child).richTextBox.CanUndo)
                                    {
                                        haveNote = true;
                                    }
                                }
                            }
                        }
                        // The user is asked to save when the menu reports unsaved changes or when
                        // any text box has undo history.
                        var isNeedNoteSaveFile = ExcuteMenuCommand.GetInstance(null).isNeedSave();
                        if (isNeedNoteSaveFile || haveNote)
                        {
                            // Three-way prompt: OK saves and then loads, No loads without saving,
                            // and Cancel keeps the current pages.
                            MsgBoxDialogResult saveResult = MessageBoxEx.Show(isSaveFile, "", MsgType.three);
                            // For OK and No, undo is turned off on the edited text boxes. Setting
                            // UndoLimit to 0 clears their undo stack, so CanUndo becomes false and
                            // those boxes are not reported as unsaved on a later open.
                            if (saveResult != MsgBoxDialogResult.Cancel)
                                foreach (var item in PageManager.GetInstance().pageList)
                                    foreach (var child in item.cacheLayer.Children)
                                        if (child is TextBoxNode && ((TextBoxNode)child).richTextBox.CanUndo)
                                            ((TextBoxNode)child).richTextBox.UndoLimit = 0;

                            if (saveResult == MsgBoxDialogResult.OK)
                            {
                                DrawView.GetInstance().IsSaveLocal = true;
                                try
                                {
                                    string newName = "";
                                    // Logged-in users save straight back to
                                    // m_openFileNameLoaclAddress through SySaveFile. Others choose
                                    // a path in a save dialog whose suggested name is a resource
                                    // string followed by the current timestamp and .iwb.
                                    if (DrawView.GetInstance().m_Islogin)
                                    {
                                        newName = DrawView.GetInstance().m_openFileNameLoaclAddress;
                                        waitLoading = new WaitLoading();
                                        waitLoading.Show();
                                        waitLoading.Topmost = true;
                                        DrawView.GetInstance().IsCompletionSave = true;
                                        SaveIwbFile s = new SaveIwbFile();
                                        s.SySaveFile<PageNode>(PageManager.GetInstance().GetPages(), newName);
                                        waitLoading.Close();
                                    }
                                    else
                                    {
                                        string fileName = "";
                                        newName = FileManager.GetInstance().SaveDialog(ref fileName,
                                              $"{ Application.Current.FindResource("ExcuteMenuCommandsStr65")}{ DateTime.Now.ToString(("yyyyMMddhhmmss"))}.iwb");
                                        // An empty fileName from the dialog means the user gave no
                                        // target: nothing is saved, no pages are read and the
                                        // course name is kept.
                                        if (string.IsNullOrEmpty(fileName))
                                        {
                                            resetCourseName = false;
                                            return;
                                        }
                                        SaveIwbFile s = new SaveIwbFile();
                                        s.SaveFile<PageNode>(PageManager.GetInstance().GetPages(), newName, false);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed save ends the open: the current pages stay, an
                                    // error is shown and the course name is kept.
                                    if (waitLoading != null) waitLoading.Close();
                                    DrawViewLog.WriteLog(ex.ToString());
                                    MessageBoxEx.TimeShow(Application.Current.FindResource("ExcuteFileCommandsStr39").ToString());
                                    resetCourseName = false;
                                    return;
                                }
                                // The pages are replaced only after the save has finished.
                                ReadPageSet(pages);
                            }
                            else if (saveResult == MsgBoxDialogResult.No)
                            {
                                ReadPageSet(pages);
                            }
                            else if (saveResult == MsgBoxDialogResult.Cancel)
                            {
                                // Cancel keeps the current pages and the current course name;
                                // OpenFile still turns to page 1 afterwards.
                                resetCourseName = false;
                            }

                        }
                        else
                        {
                            ReadPageSet(pages);
                        }
                    }
                }
                else if (fileType == 1)
                {
                    // fileType 1 loads without any save check.
                    ReadPageSet(pages);
                }


                // Cleared on every path, so the next open runs the unsaved-work check again.
                DrawView.GetInstance().m_IsSaveLocal = false;


            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog("打开文件报错 " + ex.ToString());
            }
        }

        /// <summary>
        /// 读取单个页面内的元素
        /// </summary>
        /// <param name="pages"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadPageSet(XmlNodeList pages)
        {
            try
            {
                // All current pages are removed first. Element readers catch their own errors, so
                // an exception here can come only from page creation or thumbnail updates.
                PageManager.GetInstance().RemovePage();

                foreach (XmlNode page in pages)
                {
                    // One new page is added per pages element; the element readers take
                    // PageManager's curPageNode as their target page.
                    PageManager.GetInstance().AddPage(EnumPageTemplate.None, false, false);
                    foreach (XmlNode ele in page.ChildNodes)
                    {
                        // pageSet sets the background and the scale ratios, so it has to come
                        // before the page's elements for their coordinates to be scaled to this
                        // page. g children go through ReadGroup and everything else goes through
                        // ReadElement as a draw element.
                        if (ele.Name == "pageSet")
                        {
                            ReadPageSet(ele);
                        }
                        else if (ele.Name == "g")
                        {
                            ReadGroup(ele);
                        }
                        else
                        {
                            ReadElement(ele, open_pagetype.draw);
                        }
                    }

                    // The thumbnail is refreshed after all elements of the page have been added.
                    PageManager.GetInstance().UpdatePageThumb();
                }
                // History is cleared once all pages are built, so the load itself leaves no
                // history entries.
                HistoryActionManager.GetInstance().HistoryNodeClear();
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog("打开文件报错 " + ex.ToString());
            }
        }


        #region 设置背景
        /// <summary>
        /// 设置背景
        /// </summary>
        /// <param name="pageSet"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadPageSet(XmlNode pageSet)
        {
            try
            {
                if (pageSet != null)
                {
                    // Walks the grandchildren of pageSet; each one is a stored page entry with
                    // width, height, id and optional background and bgType attributes.
                    foreach (XmlNode xnl in pageSet.ChildNodes)
                    {
                        if (xnl == null) continue;
                        foreach (XmlNode pageXnl in xnl.ChildNodes)
                        {
                            if (pageXnl == null) continue;
                            pagesRead++;
                            var pageAtt = pageXnl.Attributes;
                            // DrawView's default background is reset to white before a background
                            // is looked for in this entry.
                            DrawView.GetInstance().m_pageBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("White"));
                            double width = Convert.ToDouble(pageAtt["width"].Value.ToString());
                            double height = Convert.ToDouble(pageAtt["height"].Value.ToString());

                            // Example: a current page 1280 high with a stored height of 640 gives
                            // ratio_height 2. Every reader on this page multiplies its stored y
                            // values by it.
                            ratio_width = PageManager.GetInstance().curPageNode.pageWidth / width;
                            ratio_height = PageManager.GetInstance().curPageNode.pageHeight / height;
                            string color = pageAtt["background"] != null ? pageAtt["background"].Value : string.Empty;

                            // An absent or empty bgType is treated as png.
                            string bktype = pageAtt["bgType"] != null ? pageAtt["bgType"].Value : string.Empty;
                            if (!string.IsNullOrEmpty(bktype))
                            {
                                PageManager.GetInstance().curPageNode.BgType = bktype;
                            }
                            else
                            {
                                bktype = "png";
                                PageManager.GetInstance().curPageNode.BgType = bktype;
                            }
                            // Searches every bg element in the whole document and matches on the
                            // page id and on visible="1". The first match sets the background and
                            // ends the method.
                            XmlNodeList nl = m_doc.GetElementsByTagName("bg");
                            foreach (XmlNode bg in nl)
                            {
                                XmlAttributeCollection bgAtt = bg.Attributes;
                                if (bgAtt["page"].Value == pageAtt["id"].Value && (bgAtt["visible"] != null && bgAtt["visible"].Value == "1"))
                                {
                                    {
                                        // png means a solid colour from the entry's background
                                        // attribute; an empty attribute leaves the page background
                                        // as it was.
                                        if (bktype == "png")
                                        {
                                            if (!string.IsNullOrEmpty(color))
                                            {
                                                //bt# 用却换方式打开时使用
                                                if (color.Contains("bt#"))
                                                {
                                                    color = "#FFFFFF";
                                                }
                                                PageManager.GetInstance().curPageNode.pageBgType = EnumPageBackgroundType.PureColorBg;
                                                PageManager.GetInstance().curPageNode.pageBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
                                            }
                                        }
                                        else
                                        {
                                            // Other bgType values mean an image. An empty imageref
                                            // reuses the last non-empty one kept in the Image
                                            // field and writes it back into the attribute.
                                            if (!string.IsNullOrEmpty(bgAtt["imageref"].Value))
                                            {
                                                Image = bgAtt["imageref"].Value;
                                            }
                                            else
                                            {
                                                bgAtt["imageref"].Value = Image;
                                            }
                                            string strFileName = bgAtt["imageref"].Value;

                                            // Throws InvalidDataException if the path resolves
                                            // outside the extraction folder; the catch below logs
                                            // it, and the page keeps its earlier background.
                                            string strFolderName = GetTempFilePath(m_tempFiles + strFileName);

                                            PageManager.GetInstance().curPageNode.BgType = bktype;
                                            PageManager.GetInstance().curPageNode.pageBgType = EnumPageBackgroundType.PreImageBg;
                                            BitmapImage bitmapImage = CommonMethod.GetBitmapImageByPath(strFolderName);
                                            PageManager.GetInstance().curPageNode.pageBackground = CommonMethod.BitmapImageToImageBrush(bitmapImage);
                                            bitmapImage = null;
                                            // Only the first entry after the start or after a
                                            // match also becomes DrawView's default background.
                                            if (pagesRead == 1)
                                            {
                                                DrawView.GetInstance().pageBgType = EnumPageBackgroundType.PreImageBg;
                                                DrawView.GetInstance().m_pageBackground = PageManager.GetInstance().curPageNode.pageBackground;
                                            }

                                        }
                                    }

                                    // Resets the counter and returns, so the remaining entries of
                                    // this pageSet are not processed.
                                    pagesRead = 0;
                                    return;

                                }
                            }
                            // Runs after each entry that found no matching bg.
                            GC.Collect();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.ToString());
            }
        }
        #endregion


        /// <summary>
        /// 读取组元素
        /// </summary>
        /// <param name="group"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadGroup(XmlNode group)
        {
            if (group != null)
            {
                // Group children are read with an empty type, so cone, cylinder and audio
                // elements, and cube and cuboid paths, inside a group are skipped. Nested g
                // elements recurse through ReadElement.
                foreach (XmlNode ele in group.ChildNodes)
                {
                    if (ele == null) continue;
                    ReadElement(ele, string.Empty);
                }
            }
        }

        /// <summary>
        /// 读取圆柱体
        /// </summary>
        /// <param name="cylinder"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadCylinderNode(XmlNode cylinder)
        {
            string[] strPoints;
            // 3D shapes share one scheme: pathdata is split on the strs tokens, entries 0 and 1
            // give the start point and entries 2 and 3 give the end point, all scaled by the
            // ratios. DrawShape receives the scaled end point again.
            string[] strs = { "100.0,", "#", ",0.0", "#00", ",0" };
            int[] arr = { 0, 1, 2, 3 };
            CylinderNode cylinderNode = new CylinderNode(CreateShapeParameter(m_curPage, strs, cylinder, out strPoints, arr));
            // Order for every shape reader: dash, cap and join are set first, then the shape is
            // added to the page layer, drawn, transformed and given its effects.
            SetOptionalAttribute(cylinderNode);
            m_curPage.cacheLayer.Children.Add(cylinderNode);
            cylinderNode.DrawShape(new Point(Double.Parse(strPoints[2]) * ratio_width, Double.Parse(strPoints[3]) * ratio_height));
            ShapeTransform(cylinderNode);
            ShapeEffect(cylinder, cylinderNode);
        }
        /// <summary>
        /// 读取长方体
        /// </summary>
        /// <param name="cuboid"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadCuboidNode(XmlNode cuboid)
        {
            string[] strPoints;
            // Same split tokens and index scheme as ReadCylinderNode: the start comes from entries
            // 0 and 1 and the end from entries 2 and 3.
            string[] strs = { "100.0,", "#", ",0.0", "#00", ",0" };
            int[] arr = { 0, 1, 2, 3 };
            CuboidNode cuboidNode = new CuboidNode(CreateShapeParameter(m_curPage, strs, cuboid, out strPoints, arr));
            SetOptionalAttribute(cuboidNode);
            m_curPage.cacheLayer.Children.Add(cuboidNode);
            cuboidNode.DrawShape(new Point(Double.Parse(strPoints[2]) * ratio_width, Double.Parse(strPoints[3]) * ratio_height));
            ShapeTransform(cuboidNode);
            ShapeEffect(cuboid, cuboidNode);
        }
        /// <summary>
        /// 读取正方体
        /// </summary>
        /// <param name="cube"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadCubeNode(XmlNode cube)
        {
            string[] strPoints;
            // Same split tokens and index scheme as ReadCylinderNode; DrawShape is given the
            // scaled point from entries 2 and 3.
            string[] strs = { "100.0,", "#", ",0.0", "#00", ",0" };
            int[] arr = { 0, 1, 2, 3 };
            CubeNode cubeNode = new CubeNode(CreateShapeParameter(m_curPage, strs, cube, out strPoints, arr));
            SetOptionalAttribute(cubeNode);
            m_curPage.cacheLayer.Children.Add(cubeNode);
            cubeNode.DrawShape(new Point(Double.Parse(strPoints[2]) * ratio_width, Double.Parse(strPoints[3]) * ratio_height));
            ShapeTransform(cubeNode);
            ShapeEffect(cube, cubeNode);
        }
        /// <summary>
        /// 读取手写笔画
        /// </summary>
        /// <param name="stroke"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadStrokeNode(XmlNode stroke)
        {
            XmlAttributeCollection strokeAtt = stroke.Attributes;
            // Fills the stroke_* fields from this element and its children; fields whose
            // attributes are absent keep their earlier values.
            ReadParentStrokeNode(stroke);
            StrokeCollection strokes = new StrokeCollection();
            Color color = new Color();
            // ColorConverter throws on an empty or unknown colour; ReadElement's catch then logs
            // the error and the stroke is not added.
            color = (Color)ColorConverter.ConvertFromString(stroke_color);
            StylusPointCollection strokePoints = new StylusPointCollection();
            // points holds x,y pairs: with both ratios at 1, "10,20,30,40" gives (10,20) and
            // (30,40). An odd trailing value is read as x but never added.
            string[] strArr = stroke_points.Split(new char[] { ',' });
            StylusPoint point;
            double x = 0;
            double y = 0;
            for (int j = 0; j < strArr.Length; j++)
            {
                if (j % 2 == 0)
                {
                    x = Convert.ToDouble(strArr[j]) * ratio_width;
                }
                else
                {
                    y = Convert.ToDouble(strArr[j]) * ratio_height;
                    point = new StylusPoint(x, y);
                    strokePoints.Add(point);
                }
            }
            // Width and Height both start at the stored width; CreateStroke may change Height and
            // the highlighter flag for each pen type.
            DrawingAttributes _defaultAttribuate = new DrawingAttributes()
            {
                Color = color,
                Width = Convert.ToDouble(stroke_width),
                Height = Convert.ToDouble(stroke_width)
            };
            Stroke stroke_pen = CreateStroke(strokePoints, stroke_type, _defaultAttribuate);

            // Strokes go into the InkCanvas Strokes collection, not into Children as shapes and
            // media do.
            m_curPage.cacheLayer.Strokes.Add(stroke_pen);
        }

        /// <summary>
        /// 根据类型创建笔
        /// </summary>
        /// <param name="strokepoint"></param>
        /// <param name="type"></param>
        /// <param name="_defaultAttribuate"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Stroke CreateStroke(StylusPointCollection strokepoint, string type, DrawingAttributes _defaultAttribuate)
        {
            Stroke newStroke = null;
            //打开老版本课件兼容
            if (string.IsNullOrEmpty(type))
                type = EnumTeachingType.PencilPen.ToString();
            switch ((EnumTeachingType)Enum.Parse(typeof(EnumTeachingType), type))
            {
                case EnumTeachingType.BrushPen:
                    // BrushPen takes its width from the stroke_width field rather than from the
                    // passed attributes.
                    newStroke = new ChinesebrushStroke(strokepoint, Convert.ToDouble(stroke_width));
                    break;
                case EnumTeachingType.FluorPen:
                    // The highlighter height comes from GetHighLightHeight; for example, a width
                    // of 10 gives a height of 40.
                    _defaultAttribuate.Height = GetHighLightHeight(Convert.ToDouble(stroke_width));
                    _defaultAttribuate.IsHighlighter = true;
                    newStroke = new Stroke(strokepoint, _defaultAttribuate);
                    break;
                case EnumTeachingType.MarkerPen:
                    // Same height as FluorPen, but the stroke is not drawn as a highlighter.
                    _defaultAttribuate.Height = GetHighLightHeight(_defaultAttribuate.Width);
                    _defaultAttribuate.IsHighlighter = false;
                    newStroke = new Stroke(strokepoint, _defaultAttribuate);
                    break;
                case EnumTeachingType.ObjectPen://物象笔
                    // The default image is the one the full-screen drawing currently holds; a
                    // stored imagehref replaces it with that file from the extraction folder.
                    ImageSource curImage = FullScreenManager.GetInstance().pageDrawing.m_curImage;
                    if (!string.IsNullOrEmpty(stroke_imagehref))
                    {
                        var path = GetTempFilePath(m_tempFiles + CommonVariable.mstrFileSeperator + stroke_imagehref);
                        curImage = new BitmapImage(new Uri(path));
                    }
                    newStroke = new ObjectPen(strokepoint, _defaultAttribuate.Width, curImage);
                    break;
                case EnumTeachingType.TexturedPen://纹理笔
                    // The default brush is the full-screen drawing's current ImageBrush; a stored
                    // imagehref replaces it with a brush over that file from the extraction
                    // folder.
                    ImageBrush brush = FullScreenManager.GetInstance().pageDrawing.m_ImageBrush;
                    if (!string.IsNullOrEmpty(stroke_imagehref))
                    {
                        var path = GetTempFilePath(m_tempFiles + CommonVariable.mstrFileSeperator + stroke_imagehref);
                        brush = new ImageBrush((ImageSource)new BitmapImage(new Uri(path)));
                    }
                    newStroke = new TexturedPen(strokepoint, _defaultAttribuate.Width, brush);
                    break;
                case EnumTeachingType.WatercolorPen:

                    // Red and yellow are fixed values, and the stored colour is passed last.
                    newStroke = new WatercolorPen(strokepoint, _defaultAttribuate.Width, Colors.Red, Colors.Yellow, _defaultAttribuate.Color);
                    break;
                case EnumTeachingType.PencilPen:
                default:
                    // PencilPen and any other type: a normal stroke whose height equals its width.
                    _defaultAttribuate.IsHighlighter = false;
                    _defaultAttribuate.Height = _defaultAttribuate.Width;
                    newStroke = new Stroke(strokepoint, _defaultAttribuate);
                    break;
            }
            return newStroke;
        }
        /// <summary>
        /// 取得解压目录内文件的完整路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string GetTempFilePath(string path)
        {
            // Both paths are made absolute, so .. segments are resolved before the comparison.
            // Example: with extraction folder T\A\, the reference T\A\..\B\x.png resolves into
            // T\B\, does not start with T\A\, and throws. The comparison ignores case.
            string basePath = Path.GetFullPath(m_tempFiles);
            string fullPath = Path.GetFullPath(path);
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("File reference outside of the extracted folder: " + path);
            return fullPath;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private double GetHighLightHeight(double tHighLightWidth)
        {
            // Example: width 3 gives sqrt(3 * 2) + 22, about 24.45; 3 / 24.45 is below 4, so the
            // result is 12. For any width of 1 or more the computed height exceeds the width, so
            // the result is always four times the width.
            double tHighLightheight = Math.Sqrt(tHighLightWidth * (tHighLightWidth - 1)) + 22;
            if (tHighLightWidth / tHighLightheight < 4)
            {
                tHighLightheight = tHighLightWidth * 4;
            }
            return tHighLightheight;
        }
        /// <summary>
        /// 读取箭头节点--箭头直线
        /// </summary>
        /// <param name="arrow"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadArrowNode(XmlNode arrow)
        {
            // Stroke colour and width come from the fields that ReadParentNode sets. edge_1_Angle
            // and edge_1_Length go unscaled to the ArrowNode constructor, and x_2,y_2 scaled by
            // the ratios is the end point.
            XmlAttributeCollection arrowAtt = arrow.Attributes;
            ReadParentNode(arrow);
            ArrowNode arrowNode = new ArrowNode(new ShapeParameter()
            {
                container = m_curPage.cacheLayer,
                startPoint = new Point(Double.Parse(arrowAtt["x"].Value) * ratio_width, Double.Parse(arrowAtt["y"].Value) * ratio_height),
                strokeColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(m_shapeStroke != string.Empty ? m_shapeStroke : m_defaultColors)),
                strokeWidth = Double.Parse(m_width != string.Empty ? m_width : m_defaultWidth)
            }, Double.Parse(arrowAtt["edge_1_Angle"].Value), Double.Parse(arrowAtt["edge_1_Length"].Value));
            SetOptionalAttribute(arrowNode);
            m_curPage.cacheLayer.Children.Add(arrowNode);
            arrowNode.DrawShape(new Point(Double.Parse(arrowAtt["x_2"].Value) * ratio_width, Double.Parse(arrowAtt["y_2"].Value) * ratio_height));
            ShapeTransform(arrowNode);
            ShapeEffect(arrow, arrowNode);
        }
        /// <summary>
        /// 根据圆心、起点、终边求夹角
        /// </summary>
        /// <param name="cen">圆心</param>
        /// <param name="first">起点</param>
        /// <param name="second">终边</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Angle(Point cen, Point first, Point second)
        {
            // Uses the dot product of the two vectors from cen divided by their lengths, then acos
            // converted to degrees. Example: cen (0,0), first (1,0) and second (0,1) give a dot
            // product of 0 and an angle of 90. If either point equals cen, the division yields
            // NaN.
            double d_x = first.X - cen.X;
            double d_y = first.Y - cen.Y;
            double d_x2 = second.X - cen.X;
            double d_y2 = second.Y - cen.Y;
            double tAngle = d_x * d_x2 + d_y * d_y2;
            double perimeter = Math.Sqrt(d_x * d_x + d_y * d_y);
            double perimeter2 = Math.Sqrt(d_x2 * d_x2 + d_y2 * d_y2);
            double tAngle1 = tAngle / (perimeter * perimeter2);
            double angle = Math.Acos(tAngle1) * 180 / 3.1415926535897;

            return angle;
        }
        /// <summary>
        /// 读取椭圆节点--椭圆
        /// </summary>
        /// <param name="ellipse"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadEllipseNode(XmlNode ellipse)
        {
            XmlAttributeCollection ellipseAtt = ellipse.Attributes;
            ReadParentNode(ellipse);
            // The centre and radii become a bounding box: with ratio 1, cx 100 and rx 50 give x
            // from 50 to 150; y is handled in the same way with cy and ry.
            EllipseNode ellipseNode = new EllipseNode(new ShapeParameter()
            {
                container = m_curPage.cacheLayer,
                startPoint = new Point(Double.Parse(ellipseAtt["cx"].Value) * ratio_width - Double.Parse(ellipseAtt["rx"].Value) * ratio_width
                                    , Double.Parse(ellipseAtt["cy"].Value) * ratio_height - Double.Parse(ellipseAtt["ry"].Value) * ratio_height),
                endPoint = new Point(Double.Parse(ellipseAtt["cx"].Value) * ratio_width + Double.Parse(ellipseAtt["rx"].Value) * ratio_width
                                     , Double.Parse(ellipseAtt["cy"].Value) * ratio_height + Double.Parse(ellipseAtt["ry"].Value) * ratio_height),
                strokeColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(m_shapeStroke != string.Empty ? m_shapeStroke : m_defaultColors)),
                strokeWidth = Double.Parse(m_width != string.Empty ? m_width : m_defaultWidth),
                fillColor = m_shapeFill
            });
            SetOptionalAttribute(ellipseNode);
            m_curPage.cacheLayer.Children.Add(ellipseNode);
            ellipseNode.DrawShape(new Point(Double.Parse(ellipseAtt["cx"].Value) * ratio_width + Double.Parse(ellipseAtt["rx"].Value) * ratio_width
                , Double.Parse(ellipseAtt["cy"].Value) * ratio_height + Double.Parse(ellipseAtt["ry"].Value) * ratio_height));
            ShapeTransform(ellipseNode);
            ShapeEffect(ellipse, ellipseNode);
        }
        /// <summary>
        /// 读取矩形节点--矩形
        /// </summary>
        /// <param name="rect"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadRectNode(XmlNode rect)
        {
            XmlAttributeCollection rectAtt = rect.Attributes;
            ReadParentNode(rect);
            // The end point is x+width and y+height, each scaled by the matching ratio.
            RectangleNode rectNode = new RectangleNode(new ShapeParameter()
            {
                container = m_curPage.cacheLayer,
                startPoint = new Point(Double.Parse(rectAtt["x"].Value) * ratio_width, Double.Parse(rectAtt["y"].Value) * ratio_height),
                endPoint = new Point(Double.Parse(rectAtt["x"].Value) * ratio_width + Double.Parse(rectAtt["width"].Value) * ratio_width,
                                    Double.Parse(rectAtt["y"].Value) * ratio_height + Double.Parse(rectAtt["height"].Value) * ratio_height),
                strokeColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(m_shapeStroke != string.Empty ? m_shapeStroke : m_defaultColors)),
                strokeWidth = Double.Parse(rectAtt["stroke-Width"] != null ? rectAtt["stroke-Width"].Value : m_width != string.Empty ? m_width : m_defaultWidth),
                fillColor = m_shapeFill

            });
            SetOptionalAttribute(rectNode);
            m_curPage.cacheLayer.Children.Add(rectNode);
            rectNode.DrawShape(new Point(Double.Parse(rectAtt["x"].Value) * ratio_width + Double.Parse(rectAtt["width"].Value) * ratio_width,
                                            Double.Parse(rectAtt["y"].Value) * ratio_height + Double.Parse(rectAtt["height"].Value) * ratio_height));
            ShapeTransform(rectNode);
            ShapeEffect(rect, rectNode);
        }
        /// <summary>
        /// 读取梯形节点--梯形
        /// </summary>
        /// <param name="trapezia"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadTrapeziaNode(XmlNode trapezia)
        {
            string[] strPoints;
            // The start comes from entries 0 and 1 and the end from entries 4 and 5. DrawShape
            // takes four scaled corners from entries 0 to 7, so pathdata must split into at least
            // eight numbers.
            string[] strs = { "100.0,", "#", ",0.0", "#00", ",8.3333336", "#00", ",33.333336" };
            int[] arr = { 0, 1, 4, 5 };
            TrapezoidNode trapeziaNode = new TrapezoidNode(CreateShapeParameter(m_curPage, strs, trapezia, out strPoints, arr));
            SetOptionalAttribute(trapeziaNode);
            m_curPage.cacheLayer.Children.Add(trapeziaNode);
            trapeziaNode.DrawShape(new Point(Double.Parse(strPoints[0]) * ratio_width, Double.Parse(strPoints[1]) * ratio_height), new Point(Double.Parse(strPoints[2]) * ratio_width, Double.Parse(strPoints[3]) * ratio_height),
                new Point(Double.Parse(strPoints[4]) * ratio_width, Double.Parse(strPoints[5]) * ratio_height), new Point(Double.Parse(strPoints[6]) * ratio_width, Double.Parse(strPoints[7]) * ratio_height));
            ShapeTransform(trapeziaNode);
            ShapeEffect(trapezia, trapeziaNode);
        }
        /// <summary>
        /// 读取三角形节点--三角形
        /// </summary>
        /// <param name="triangle"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadTriangleNode(XmlNode triangle)
        {
            string[] strPoints;
            string[] strs = { "100.0,", "#", ",0.0", "#00", ",8.3333336" };
            // The start is (entry 2, entry 1) and the end is (entry 4, entry 5); DrawShape takes
            // three scaled corners from entries 0 to 5.
            int[] arr = { 2, 1, 4, 5 };
            TriangleNode triangleNode = new TriangleNode(CreateShapeParameter(m_curPage, strs, triangle, out strPoints, arr));
            SetOptionalAttribute(triangleNode);
            m_curPage.cacheLayer.Children.Add(triangleNode);
            triangleNode.DrawShape(new Point(Double.Parse(strPoints[0]) * ratio_width, Double.Parse(strPoints[1]) * ratio_height), new Point(Double.Parse(strPoints[2]) * ratio_width, Double.Parse(strPoints[3]) * ratio_height),
                new Point(Double.Parse(strPoints[4]) * ratio_width, Double.Parse(strPoints[5]) * ratio_height));
            ShapeTransform(triangleNode);
            ShapeEffect(triangle, triangleNode);
        }
        /// <summary>
        /// 读取直线节点--直线
        /// </summary>
        /// <param name="line"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadLineNode(XmlNode line)
        {
            XmlAttributeCollection lineAtt = line.Attributes;
            ReadParentNode(line);
            // An empty stroke colour becomes m_defaultColors before the brush is built.
            m_shapeStroke = m_shapeStroke != string.Empty ? m_shapeStroke : m_defaultColors;
            LineNode lineNode = new LineNode(new ShapeParameter()
            {
                container = m_curPage.cacheLayer,
                startPoint = new Point(Double.Parse(lineAtt["x"].Value) * ratio_width, Double.Parse(lineAtt["y"].Value) * ratio_height),
                endPoint = new Point(Double.Parse(lineAtt["x_2"].Value) * ratio_width, Double.Parse(lineAtt["y_2"].Value) * ratio_height),
                strokeColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(m_shapeStroke)),
                strokeWidth = Double.Parse(m_width != string.Empty ? m_width : m_defaultWidth)
            });

            // An empty fillColor leaves the line without a fill brush and stores the fallback
            // colour in the field; a non-empty one becomes a solid fill.
            if (m_shapeFillColor == string.Empty)
                m_shapeFillColor = m_defaultColors;
            else
                lineNode.fillColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(m_shapeFillColor));

            // endTop_Style must be an EnumEndTopType name; an empty value gives None.
            if (endTop_Style == string.Empty)
                lineNode.endTopStyle = EnumEndTopType.None;
            else
                lineNode.endTopStyle = (EnumEndTopType)Enum.Parse(typeof(EnumEndTopType), endTop_Style);
            SetOptionalAttribute(lineNode);
            // Unlike the other shapes, the line is drawn before it is added to the page's layer.
            lineNode.DrawShape(new Point(Double.Parse(lineAtt["x_2"].Value) * ratio_width, Double.Parse(lineAtt["y_2"].Value) * ratio_height));
            PageManager.GetInstance().curPageNode.cacheLayer.Children.Add(lineNode);
            ShapeTransform(lineNode);
            ShapeEffect(line, lineNode);
        }
        /// <summary>
        /// 读取平行四边形节点
        /// </summary>
        /// <param name="parallelogram"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadParallelogramNode(XmlNode parallelogram)
        {
            string[] strPoints;
            // Same token set and index scheme as ReadTrapeziaNode, with four corners taken from
            // entries 0 to 7.
            string[] strs = { "100.0,", "#", ",0.0", "#00", ",8.3333336", "#00", ",33.333336" };
            int[] arr = { 0, 1, 4, 5 };
            ParallelogramNode parallelogramNode = new ParallelogramNode(CreateShapeParameter(m_curPage, strs, parallelogram, out strPoints, arr));
            SetOptionalAttribute(parallelogramNode);
            m_curPage.cacheLayer.Children.Add(parallelogramNode);
            parallelogramNode.DrawShape(new Point(Double.Parse(strPoints[0]) * ratio_width, Double.Parse(strPoints[1]) * ratio_height), new Point(Double.Parse(strPoints[2]) * ratio_width, Double.Parse(strPoints[3]) * ratio_height),
                new Point(Double.Parse(strPoints[4]) * ratio_width, Double.Parse(strPoints[5]) * ratio_height), new Point(Double.Parse(strPoints[6]) * ratio_width, Double.Parse(strPoints[7]) * ratio_height));
            ShapeTransform(parallelogramNode);
            ShapeEffect(parallelogram, parallelogramNode);
        }
        /// <summary>
        /// 读取菱形节点
        /// </summary>
        /// <param name="diamond"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadDiamondNode(XmlNode diamond)
        {
            string[] strPoints;
            string[] strs = { "100.0,", "#", ",0.0", "#00", ",8.3333336", "#00", ",33.333336" };
            // The start is (entry 6, entry 1) and the end is (entry 2, entry 5); four scaled
            // corners come from entries 0 to 7.
            int[] arr = { 6, 1, 2, 5 };
            DiamondNode diamondNode = new DiamondNode(CreateShapeParameter(m_curPage, strs, diamond, out strPoints, arr));
            SetOptionalAttribute(diamondNode);
            m_curPage.cacheLayer.Children.Add(diamondNode);
            diamondNode.DrawShape(new Point(Double.Parse(strPoints[0]) * ratio_width, Double.Parse(strPoints[1]) * ratio_height), new Point(Double.Parse(strPoints[2]) * ratio_width, Double.Parse(strPoints[3]) * ratio_height),
                new Point(Double.Parse(strPoints[4]) * ratio_width, Double.Parse(strPoints[5]) * ratio_height), new Point(Double.Parse(strPoints[6]) * ratio_width, Double.Parse(strPoints[7]) * ratio_height));
            ShapeTransform(diamondNode);
            ShapeEffect(diamond, diamondNode);
        }
        /// <summary>
        /// 读取圆锥节点
        /// </summary>
        /// <param name="cone"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadConeNode(XmlNode cone)
        {
            string[] strPoints;
            // Same split tokens and index scheme as ReadCylinderNode; the end point from entries 2
            // and 3 is passed to DrawShape.
            string[] strs = { "100.0,", "#", ",0.0", "#00", ",0" };
            int[] arr = { 0, 1, 2, 3 };
            ConeNode coneNode = new ConeNode(CreateShapeParameter(m_curPage, strs, cone, out strPoints, arr));

            SetOptionalAttribute(coneNode);
            m_curPage.cacheLayer.Children.Add(coneNode);
            coneNode.DrawShape(new Point(Double.Parse(strPoints[2]) * ratio_width, Double.Parse(strPoints[3]) * ratio_height));
            ShapeTransform(coneNode);
            ShapeEffect(cone, coneNode);
        }
        /// <summary>
        /// 创建形状
        /// </summary>
        /// <param name="pagenode"></param>
        /// <param name="str"></param>
        /// <param name="xmlNode"></param>
        /// <param name="points"></param>
        /// <param name="arr"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ShapeParameter CreateShapeParameter(PageNode pagenode, string[] str, XmlNode xmlNode, out string[] points, int[] arr)
        {
            PageNode curPage = PageManager.GetInstance().curPageNode;
            XmlAttributeCollection cubeAtt = xmlNode.Attributes;
            // Example: if splitting yields ["10","20","110","80"] and arr is {0,1,2,3}, then
            // ratios 2 and 1.5 give a start of (20,30) and an end of (220,120).
            string strPath = cubeAtt["pathdata"].Value;
            // RemoveEmptyEntries drops the empty pieces between adjacent tokens, so the indices
            // count only the non-empty number pieces.
            points = strPath.Split(str, StringSplitOptions.RemoveEmptyEntries);
            // Must run before the fields are read below, because it sets this element's stroke,
            // width and fill and the current page.
            ReadParentNode(xmlNode);
            return new ShapeParameter()
            {
                container = curPage.cacheLayer,
                startPoint = new Point(Double.Parse(points[arr[0]]) * ratio_width, Double.Parse(points[arr[1]]) * ratio_height),
                endPoint = new Point(Double.Parse(points[arr[2]]) * ratio_width, Double.Parse(points[arr[3]]) * ratio_height),
                strokeColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(m_shapeStroke != string.Empty ? m_shapeStroke : m_defaultColors)),
                strokeWidth = Double.Parse(m_width != string.Empty ? m_width : m_defaultWidth),
                fillColor = m_shapeFill
            };
        }
        /// <summary>
        /// 设置可选属性
        /// </summary>
        /// <param name="shape"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetOptionalAttribute(ShapeBase shape)
        {
            // dashArray is parsed as a DoubleCollection string such as "2 1", and linecap and
            // linejoin must be PenLineCap and PenLineJoin names such as Round. Empty values give
            // no dashes, Flat caps and Miter joins. LineNode keeps its own join setting.
            shape.dashArray = m_dashArray != string.Empty ? DoubleCollection.Parse(m_dashArray) : new DoubleCollection();
            shape.lineCap = m_lineCap != string.Empty ? (PenLineCap)Enum.Parse(typeof(PenLineCap), m_lineCap) : PenLineCap.Flat;
            if (!(shape is LineNode))
                shape.lineJoin = m_lineJoin != string.Empty ? (PenLineJoin)Enum.Parse(typeof(PenLineJoin), m_lineJoin) : PenLineJoin.Miter;
        }
        /// <summary>
        /// 设置旋转等变形
        /// </summary>
        /// <param name="shape"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShapeTransform(ShapeBase shape)
        {
            if (m_trans != string.Empty)
            {
                // Example: "rotate(30,50,60) translate(10,20)" splits at ')' into
                // "rotate(30,50,60", " translate(10,20" and an empty piece. Leading spaces are
                // trimmed, the empty piece matches nothing, and the result is a 30 degree rotation
                // about (50,60) followed by a (10,20) shift. Values are applied as stored, without
                // ratio scaling.
                string[] varr = m_trans.Split(new char[] { ')' });
                int i = 0;

                foreach (string item in varr)
                {
                    // TrimStart with an empty character array removes leading white space.
                    string _strT = item.TrimStart(new char[] { });
                    if (_strT.Count() > 5 && _strT.Substring(0, 5) == "scale")
                    {
                        // "scale(" has six characters, so the text from index 6 holds the
                        // arguments. Two values are required: scaleX and scaleY.
                        string[] _strarray = _strT.Substring(6, _strT.Length - 6).Split(new char[] { ',' });
                        double _nscale = double.Parse(_strarray[0]);
                        double _nscalex = double.Parse(_strarray[1]);

                        ScaleParameter _scale = new ScaleParameter()
                        {
                            direction = DragDirection.rightBottom,
                            offsetX = 0,
                            offsetY = 0,
                            scaleX = _nscale,
                            scaleY = _nscalex
                        };
                        // The scale is anchored at the right-bottom with zero offset.
                        shape.ScaleTransform(shape, _scale, HorizontalAlignment.Right, VerticalAlignment.Bottom);
                        i += 1;
                    }
                    else if (_strT.Count() > 6 && _strT.Substring(0, 6) == "rotate")
                    {
                        // rotate takes an angle and, optionally, a centre; without a centre the
                        // rotation is about (0,0). With a centre both x and y must be given.
                        string[] _strarray = _strT.Substring(7, _strT.Length - 7).Split(new char[] { ',' });
                        double _nangle = double.Parse(_strarray[0]);
                        double _nx = 0;
                        double _ny = 0;
                        if (_strarray.Count() > 1)
                        {
                            _nx = double.Parse(_strarray[1]);
                            _ny = double.Parse(_strarray[2]);
                        }
                        // A new shape's rotateTransform is the rotation in its RenderTransform.
                        shape.rotateTransform.Angle = _nangle;
                        shape.rotateTransform.CenterX = _nx;
                        shape.rotateTransform.CenterY = _ny;
                    }
                    else if (_strT.Count() > 9 && _strT.Substring(0, 9) == "translate")
                    {
                        // translate needs both x and y.
                        string[] _strarray = _strT.Substring(10, _strT.Length - 10).Split(new char[] { ',' });
                        double _nxt = double.Parse(_strarray[0]);
                        double _nyt = double.Parse(_strarray[1]);
                        shape.TranslateTransform(_nxt, _nyt);
                    }

                }
            }
        }
        /// <summary>
        /// 设置形状阴影、倒影等效果
        /// </summary>
        /// <param name="node"></param>
        /// <param name="shape"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShapeEffect(XmlNode node, ShapeBase shape)
        {
            XmlAttributeCollection attributes = node.Attributes;
            #region 阴影分析
            // A shadow is attached only when at least one shadow attribute exists; properties
            // without an attribute keep the DropShadowEffect defaults.
            DropShadowEffect effect = new DropShadowEffect();

            string _strshCol = attributes["shadowColor"] != null ? attributes["shadowColor"].Value : null;
            string _strshDep = attributes["shadowDepth"] != null ? attributes["shadowDepth"].Value : null;
            string _strshblu = attributes["shadowBlur"] != null ? attributes["shadowBlur"].Value : null;
            string _strshopa = attributes["shadowOpacity"] != null ? attributes["shadowOpacity"].Value : null;
            string _strshdir = attributes["shadowDirection"] != null ? attributes["shadowDirection"].Value : null;

            if (_strshCol != null)
            {
                effect.Color = (Color)ColorConverter.ConvertFromString(_strshCol);
            }
            if (_strshDep != null)
            {
                effect.ShadowDepth = Double.Parse(_strshDep);
            }
            if (_strshblu != null)
            {
                effect.BlurRadius = Double.Parse(_strshblu);
            }
            if (_strshopa != null)
            {
                effect.Opacity = Double.Parse(_strshopa);

            }
            if (_strshdir != null)
            {
                effect.Direction = Double.Parse(_strshdir);
            }
            if (_strshCol != null || _strshDep != null || _strshblu != null || _strshopa != null || _strshdir != null) shape.path.Effect = effect;
            #endregion

            #region 倒影分析

            string _strrefDis = attributes["reflectionDistance"] != null ? attributes["reflectionDistance"].Value : null;
            string _strrefSiz = attributes["reflectionSize"] != null ? attributes["reflectionSize"].Value : null;
            string _strrefOpaci = attributes["reflectionOpacity"] != null ? attributes["reflectionOpacity"].Value : null;
            // Reflection is applied when a distance or a size is present; at that point distance,
            // size and opacity are all parsed and passed to ShapeManager.
            if (_strrefDis != null || _strrefSiz != null)
            {
                ShapeManager.GetInstance().ChangeShapeReflectionStyle(double.Parse(_strrefDis), double.Parse(_strrefSiz), shape.path);
                ShapeManager.GetInstance().ChangeShapeReflectionOpacity(double.Parse(_strrefOpaci), shape);
            }

            #endregion
        }
        /// <summary>
        /// 读取图片节点
        /// </summary>
        /// <param name="image"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadImageNode(XmlNode image)
        {
            PageNode curPage = PageManager.GetInstance().curPageNode;
            XmlAttributeCollection imageAtt = image.Attributes;
            string _strFileName = imageAtt["xlink:href"].Value;
            // %5C in the stored href is turned back into a backslash before the name is joined to
            // the extraction folder.
            _strFileName = _strFileName.Replace(@"%5C", @"\");
            string strImageSrc = GetTempFilePath(m_tempFiles + @"\" + _strFileName);
            ImageNode imgNode = new ImageNode(strImageSrc, false);
            InkCanvas.SetLeft(imgNode, Double.Parse(imageAtt["x"].Value) * ratio_width); //x
            InkCanvas.SetTop(imgNode, Double.Parse(imageAtt["y"].Value) * ratio_height); //y
            // The border and the node get the same scaled size, and the node's layout Width and
            // Height follow it.
            imgNode.border.Width = imgNode.width = Double.Parse(imageAtt["width"].Value) * ratio_width; //width
            imgNode.border.Height = imgNode.height = Double.Parse(imageAtt["height"].Value) * ratio_height; //height
            imgNode.Width = imgNode.width;
            imgNode.Height = imgNode.height;

            // When codeingType is present, codeingWidth, codeingColor and opacity are read as
            // well; an empty codeingColor gives no border brush.
            if (imageAtt["codeingType"] != null)//读取图片边框属性
            {
                imgNode.borderBrushColor.strokeBorderType = (EnumBorderType)Enum.Parse(typeof(EnumBorderType), imageAtt["codeingType"].Value);
                imgNode.borderBrushColor.strokeWidth = Double.Parse(imageAtt["codeingWidth"].Value);
                imgNode.borderBrushColor.colorBrush = imageAtt["codeingColor"].Value != "" ? new SolidColorBrush((Color)ColorConverter.ConvertFromString(imageAtt["codeingColor"].Value)) : null;
                imgNode.Opacity = Double.Parse(imageAtt["opacity"].Value);
            }

            curPage.cacheLayer.Children.Add(imgNode);
        }
        /// <summary>
        /// 读取Office文档节点
        /// </summary>
        /// <param name="office"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadOfficeNode(XmlNode office)
        {
            PageNode curPage = PageManager.GetInstance().curPageNode;
            XmlAttributeCollection officefileAtt = office.Attributes;


            string _strFileName = officefileAtt["xlink:href"].Value;
            // Same path handling as ReadImageNode: %5C becomes a backslash and the result must lie
            // inside the extraction folder.
            _strFileName = _strFileName.Replace(@"%5C", @"\");
            string strImageSrc = GetTempFilePath(m_tempFiles + @"\" + _strFileName);
            OfficefileNode officefileNode = new OfficefileNode(strImageSrc, true);
            InkCanvas.SetLeft(officefileNode, Double.Parse(officefileAtt["x"].Value) * ratio_width);
            InkCanvas.SetTop(officefileNode, Double.Parse(officefileAtt["y"].Value) * ratio_height);
            officefileNode.Width = Double.Parse(officefileAtt["width"].Value) * ratio_width;
            officefileNode.Height = Double.Parse(officefileAtt["height"].Value) * ratio_height;
            curPage.cacheLayer.Children.Add(officefileNode);
        }
        /// <summary>
        /// 读取视频节点
        /// </summary>
        /// <param name="video"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadVideoNode(XmlNode video)
        {
            PageNode curPage = PageManager.GetInstance().curPageNode;
            XmlAttributeCollection videoAtt = video.Attributes;

            string _strFileName = videoAtt["xlink:href"].Value;
            // Same path handling as ReadImageNode; position and size are scaled by the ratios.
            _strFileName = _strFileName.Replace(@"%5C", @"\");
            VideoNode videoNode = new VideoNode(GetTempFilePath(m_tempFiles + @"\" + _strFileName));
            InkCanvas.SetLeft(videoNode, Double.Parse(videoAtt["x"].Value) * ratio_width);
            InkCanvas.SetTop(videoNode, Double.Parse(videoAtt["y"].Value) * ratio_height);
            videoNode.Width = Double.Parse(videoAtt["width"].Value) * ratio_width;
            videoNode.Height = Double.Parse(videoAtt["height"].Value) * ratio_height;
            curPage.cacheLayer.Children.Add(videoNode);
        }
        /// <summary>
        /// 读取Flash节点
        /// </summary>
        /// <param name="flash"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadFlashNode(XmlNode flash)
        {
            PageNode curPage = PageManager.GetInstance().curPageNode;
            XmlAttributeCollection flashAtt = flash.Attributes;
            string _strFileName = flashAtt["xlink:href"].Value;
            // Same path handling as ReadImageNode; position and size are scaled by the ratios.
            _strFileName = _strFileName.Replace(@"%5C", @"\");
            FlashNode flashNode = new FlashNode(GetTempFilePath(m_tempFiles + @"\" + _strFileName));
            InkCanvas.SetLeft(flashNode, Double.Parse(flashAtt["x"].Value) * ratio_width);
            InkCanvas.SetTop(flashNode, Double.Parse(flashAtt["y"].Value) * ratio_height);
            flashNode.Width = Double.Parse(flashAtt["width"].Value) * ratio_width;
            flashNode.Height = Double.Parse(flashAtt["height"].Value) * ratio_height;
            curPage.cacheLayer.Children.Add(flashNode);
        }
        /// <summary>
        /// 读取音频节点
        /// </summary>
        /// <param name="audio"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadAudioNode(XmlNode audio)
        {
            // Unlike the other media readers, this method catches its own failures and only logs a
            // fixed message.
            try
            {
                PageNode curPage = PageManager.GetInstance().curPageNode;
                XmlAttributeCollection audioAtt = audio.Attributes;
                string _strFileName = audioAtt["xlink:href"].Value;
                _strFileName = _strFileName.Replace(@"%5C", @"\");
                AudioNode audioNode = new AudioNode(GetTempFilePath(m_tempFiles + @"\" + _strFileName));
                InkCanvas.SetLeft(audioNode, Double.Parse(audioAtt["x"].Value) * ratio_width);
                InkCanvas.SetTop(audioNode, Double.Parse(audioAtt["y"].Value) * ratio_height);
                // Position is scaled, but width and height are applied as stored; a stored width
                // of exactly 82 switches the node to its AudioSize layout.
                audioNode.Width = Double.Parse(audioAtt["width"].Value);
                audioNode.Height = Double.Parse(audioAtt["height"].Value);
                if (audioNode.Width == 82)
                {
                    //设置为白板的喇叭的样式
                    audioNode.AudioSize();
                }
                curPage.cacheLayer.Children.Add(audioNode);
            }
            catch (Exception)
            {
                DrawViewLog.WriteLog("OpenIwbFile的ReadAudioNode未解析到对应值");
            }
        }
        #region 文字内容节点
        /// <summary>
        /// 读取文字节点--文本框
        /// </summary>
        /// <param name="textNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadTextNode(XmlNode textNode)
        {
            PageNode curPage = PageManager.GetInstance().curPageNode;
            XmlAttributeCollection textAtt = textNode.Attributes;
            TextBoxNode textBoxNode = new TextBoxNode();
            // Starts from an empty document; ReadTextElement adds the paragraphs and runs.
            textBoxNode.richTextBox.Document.Blocks.Clear();
            textBoxNode.SetPosition(Double.Parse(textAtt["x"].Value) * ratio_width,
                Double.Parse(textAtt["y"].Value) * ratio_height,
                Double.Parse(textAtt["width"].Value) * ratio_width,
                Double.Parse(textAtt["height"].Value) * ratio_height);

            // cx, offX and offY are comma-separated lists whose last piece is dropped: "0,4,"
            // splits into "0", "4" and an empty piece, leaving "0" and "4".
            var strIndex = textAtt["cx"] != null ? textAtt["cx"].Value : null;
            var listIndex = strIndex.Split(new char[] { ',' }).ToList();
            listIndex.RemoveAt(listIndex.Count - 1);
            var strMarginLeft = textAtt["offX"] != null ? textAtt["offX"].Value : null;
            var listMarginLeft = strMarginLeft.Split(new char[] { ',' }).ToList();
            listMarginLeft.RemoveAt(listMarginLeft.Count - 1);
            var strIndent = textAtt["offY"] != null ? textAtt["offY"].Value : null;
            var listIndent = strIndent.Split(new char[] { ',' }).ToList();
            listIndent.RemoveAt(listIndent.Count - 1);

            // The foreground attribute is stored as the text box's background brush; an absent
            // attribute gives null.
            Brush background = textAtt["foreground"] != null ? new SolidColorBrush((Color)ColorConverter.ConvertFromString(textAtt["foreground"].Value)) : null;
            textBoxNode.background = background;
            // The fallback font and the fallback size of 25 apply when the attribute is absent.
            string fontFamily = textAtt["fontFamily"] != null ? textAtt["fontFamily"].Value : Application.Current.FindResource("FontBRHZK").ToString();//从画板打开保存的文件
            textBoxNode.fontFamily = new FontFamily(fontFamily);
            string size = textAtt["fontSize"] != null ? textAtt["fontSize"].Value : "25";
            textBoxNode.fontSize = textBoxNode.FontSize = double.Parse(size);
            // Runs after the font and size are set and before alignment, shadow and line height.
            ReadTextElement(textNode, textBoxNode, listIndex, listIndent, listMarginLeft);
            // "0" to "3" map to Left, Center, Right and Justify; any other value leaves the
            // document's alignment unchanged.
            var textAlignment = textAtt["textAlignment"].Value;
            switch (textAlignment)
            {
                case "0":
                    textBoxNode.richTextBox.Document.TextAlignment = TextAlignment.Left;
                    break;
                case "1":
                    textBoxNode.richTextBox.Document.TextAlignment = TextAlignment.Center;
                    break;
                case "2":
                    textBoxNode.richTextBox.Document.TextAlignment = TextAlignment.Right;
                    break;
                case "3":
                    textBoxNode.richTextBox.Document.TextAlignment = TextAlignment.Justify;
                    break;
            }
            // "0" to "3" map to Top, Center, Bottom and Stretch on the whole text box; any other
            // value leaves it unchanged.
            var verticalAlignment = textAtt["vAlignment"].Value;
            switch (verticalAlignment)
            {
                case "0":
                    textBoxNode.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "1":
                    textBoxNode.VerticalAlignment = VerticalAlignment.Center;
                    break;
                case "2":
                    textBoxNode.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "3":
                    textBoxNode.VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }

            #region 阴影分析
            // Same shadow rule as ShapeEffect, applied to the RichTextBox.
            DropShadowEffect effect = new DropShadowEffect();

            string _strshCol = textAtt["shadowColor"] != null ? textAtt["shadowColor"].Value : null;
            string _strshDep = textAtt["shadowDepth"] != null ? textAtt["shadowDepth"].Value : null;
            string _strshblu = textAtt["shadowBlur"] != null ? textAtt["shadowBlur"].Value : null;
            string _strshopa = textAtt["shadowOpacity"] != null ? textAtt["shadowOpacity"].Value : null;
            string _strshdir = textAtt["shadowDirection"] != null ? textAtt["shadowDirection"].Value : null;

            if (_strshCol != null)
            {
                effect.Color = (Color)ColorConverter.ConvertFromString(_strshCol);
            }
            if (_strshDep != null)
            {
                effect.ShadowDepth = Double.Parse(_strshDep);
            }
            if (_strshblu != null)
            {
                effect.BlurRadius = Double.Parse(_strshblu);
            }
            if (_strshopa != null)
            {
                effect.Opacity = Double.Parse(_strshopa);

            }
            if (_strshdir != null)
            {
                effect.Direction = Double.Parse(_strshdir);
            }
            if (_strshCol != null || _strshDep != null || _strshblu != null || _strshopa != null || _strshdir != null) textBoxNode.richTextBox.Effect = effect;
            #endregion

            string lineRate = textAtt["lineRate"] != null ? textAtt["lineRate"].Value : null;
            // lineRate becomes the document's LineHeight.
            textBoxNode.richTextBox.Document.LineHeight = double.Parse(lineRate);


            // isModel marks a template box. Its watermark shows the resource text named by
            // template, takes the box's font, size and foreground, and becomes visible, along with
            // the border, only when the box has no text.
            textBoxNode.isModel = textAtt["isModel"] != null ? bool.Parse(textAtt["isModel"].Value) : false;
            textBoxNode.m_template = textAtt["template"] != null ? textAtt["template"].Value : string.Empty;
            if (!string.IsNullOrEmpty(textBoxNode.m_template))
                textBoxNode.tbWatermark.Text = Application.Current.FindResource(textBoxNode.m_template).ToString();
            textBoxNode.tbWatermark.FontSize = textBoxNode.fontSize;
            textBoxNode.tbWatermark.Foreground = textBoxNode.Foreground;
            textBoxNode.tbWatermark.FontFamily = textBoxNode.FontFamily;
            textBoxNode.tbWatermark.Visibility = Visibility.Hidden;
            if (string.IsNullOrEmpty(textBoxNode.strText) && textBoxNode.isModel)
            {
                textBoxNode.tbWatermark.Visibility = Visibility.Visible;
                textBoxNode.textBorder.Visibility = Visibility.Visible;
            }
            curPage.cacheLayer.Children.Add(textBoxNode);
        }

        /// <summary>
        /// 读取表格节点--文本框
        /// </summary>
        /// <param name="textNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadTextTableNode(XmlNode textNode)
        {

            PageNode curPage = PageManager.GetInstance().curPageNode;
            XmlAttributeCollection textAtt = textNode.Attributes;
            TextTableNode textBoxNode = new TextTableNode();
            // Size and position are used as stored, without ratio scaling.
            textBoxNode.Height = Double.Parse(textAtt["height"].Value);
            textBoxNode.Width = Double.Parse(textAtt["width"].Value);
            // The grid is built from cols and rows with 1-unit black lines and white cells before
            // any cell text or colour is set.
            textBoxNode.cmdTableAdd(Int32.Parse(textAtt["cols"].Value), Int32.Parse(textAtt["rows"].Value), new Thickness(1), new SolidColorBrush(Colors.Black), new SolidColorBrush(Colors.White));

            // The table is added to the layer before its position is set.
            curPage.cacheLayer.Children.Add(textBoxNode);
            InkCanvas.SetTop(textBoxNode, Double.Parse(textAtt["y"].Value));
            InkCanvas.SetLeft(textBoxNode, Double.Parse(textAtt["x"].Value));
            string strheadbg = textAtt["strheadbg"] != null ? textAtt["strheadbg"].Value : null;
            string strbg = textAtt["strbg"] != null ? textAtt["strbg"].Value : null;
            string strstyle = textAtt["strstyle"] != null ? textAtt["strstyle"].Value : null;
            string strline = textAtt["strline"] != null ? textAtt["strline"].Value : null;
            string strendbg = textAtt["strendbg"] != null ? textAtt["strendbg"].Value : null;
            string strenbg2 = textAtt["strenbg2"] != null ? textAtt["strenbg2"].Value : null;

            foreach (XmlNode ele in textNode.ChildNodes)
            {
                if (ele == null) continue;
                // Each trz child gives pos as two comma-separated integers, the cell text in
                // strings, and a TextAlignment name in spalign.
                if (ele.Name == "trz")
                {
                    XmlAttributeCollection trz = ele.Attributes;
                    string[] gridRowCol = trz["pos"].Value.Split(new char[] { ',' });
                    textBoxNode.SetTableCellText(Int32.Parse(gridRowCol[0]), Int32.Parse(gridRowCol[1]), trz["strings"].Value, (TextAlignment)Enum.Parse(typeof(TextAlignment), trz["spalign"].Value));
                }
            }
            // strheadbg colours the table with the flag true and strbg with the flag false; either
            // is skipped when its attribute is absent.
            if (strheadbg != null)
            {
                textBoxNode.SetTableColor(strheadbg, true);
            }
            if (strbg != null)
            {
                textBoxNode.SetTableColor(strbg, false);
            }
            // A strstyle value builds a TableStyle from strstyle, strline and strendbg; an empty
            // strenbg2 leaves the second background colour null.
            if (strstyle != "")
            {
                TableStyle tableStyle = new TableStyle();
                tableStyle.headColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(strstyle.ToString()));
                tableStyle.lineColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(strline.ToString()));
                tableStyle.backColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(strendbg.ToString()));
                if (strenbg2 != "")
                    tableStyle.backColor2 = new SolidColorBrush((Color)ColorConverter.ConvertFromString(strenbg2.ToString()));
                else
                    tableStyle.backColor2 = null;
                textBoxNode.SetTableStyle(tableStyle);
            }

        }

        /// <summary>
        /// 读取父级笔对象的属性 --- 单独处理手写笔画对象
        /// </summary>
        /// <param name="parentNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadParentStrokeNode(XmlNode parentNode)
        {
            try
            {
                // The current page is taken here, so ReadStrokeNode adds to the page that is
                // current when the stroke is read.
                m_curPage = PageManager.GetInstance().curPageNode;
                XmlAttributeCollection parentProperty = parentNode.Attributes;
                if (parentProperty != null)
                {
                    // Each absent attribute falls back to m_stroke, the stroke colour text last
                    // read by ReadParentNode.
                    stroke_id = parentProperty["id"] != null ? parentProperty["id"].Value : m_stroke;

                    stroke_type = parentProperty["type"] != null ? parentProperty["type"].Value : m_stroke;

                    stroke_locked = parentProperty["locked"] != null ? parentProperty["locked"].Value : m_stroke;

                    stroke_visible = parentProperty["visible"] != null ? parentProperty["visible"].Value : m_stroke;

                    stroke_uclone = parentProperty["uclone"] != null ? parentProperty["uclone"].Value : m_stroke;

                    stroke_width = parentProperty["width"] != null ? parentProperty["width"].Value : m_stroke;

                    stroke_color = parentProperty["color"] != null ? parentProperty["color"].Value : m_stroke;

                    stroke_imagehref = parentProperty["imagehref"] != null ? parentProperty["imagehref"].Value : m_stroke;
                }

                // The first child carries points, start, end and type; points found on the last
                // child's last child replace the first child's points.
                XmlAttributeCollection parentProperty_text = parentNode.FirstChild.Attributes;

                stroke_points = parentProperty_text["points"] != null ? parentProperty_text["points"].Value : stroke_points;

                stroke_start = parentProperty_text["start"] != null ? parentProperty_text["start"].Value : stroke_start;

                stroke_end = parentProperty_text["end"] != null ? parentProperty_text["end"].Value : stroke_end;

                stroke_Type = parentProperty_text["type"] != null ? parentProperty_text["type"].Value : stroke_Type;

                XmlAttributeCollection parentProperty_poins = parentNode.LastChild.LastChild.Attributes;

                stroke_points = parentProperty_poins["points"] != null ? parentProperty_poins["points"].Value : stroke_points;
            }
            catch(Exception ex)
            {
                // Any failure, such as a stroke element without children, is logged and the fields
                // keep what was read so far; ReadStrokeNode still runs with them.
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// 读取父级对象的属性
        /// </summary>
        /// <param name="parentNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadParentNode(XmlNode parentNode)
        {
            m_curPage = PageManager.GetInstance().curPageNode;
            XmlAttributeCollection parentProperty = parentNode.Attributes;
            // Opacity becomes two hex digits: 0.5 * 255 = 127.5, which Math.Round takes to the
            // even 128, written as "80".
            m_strokeOpacity = parentProperty["stroke-opacity"] != null ? ((int)Math.Round(Convert.ToDouble(parentProperty["stroke-opacity"].Value) * 255)).ToString("X2") : m_strokeOpacity;
            m_stroke = parentProperty["stroke"] != null ? parentProperty["stroke"].Value : m_stroke;
            m_fillOpacity = parentProperty["fill-opacity"] != null ? ((int)Math.Round(Convert.ToDouble(parentProperty["fill-opacity"].Value) * 255)).ToString("X2") : m_fillOpacity;
            m_fill = parentProperty["fill"] != null ? parentProperty["fill"].Value : m_fill;
            // Example: fill-opacity 1 gives "FF", so fill "#336699" becomes "#FF336699". With no
            // opacity ever read, the text stays "#336699". An empty fill uses the fallback colour.
            string tempFillColor = m_fill != string.Empty ? "#" + m_fillOpacity + m_fill.Substring(1, 6) : string.Empty;
            m_shapeFill = new SolidColorBrush((Color)ColorConverter.ConvertFromString(tempFillColor != string.Empty ? tempFillColor : m_defaultColors));

            string gradientStartColor = parentProperty["gradientStartColor"] != null ? parentProperty["gradientStartColor"].Value : null;
            string gradientEndColor = parentProperty["gradientEndColor"] != null ? parentProperty["gradientEndColor"].Value : null;

            // When both gradient colours are present, a top-to-bottom gradient replaces the solid
            // fill.
            if (gradientStartColor != null && gradientEndColor != null)
            {
                m_shapeFill = new LinearGradientBrush((Color)ColorConverter.ConvertFromString(gradientStartColor), (Color)ColorConverter.ConvertFromString(gradientEndColor), new Point(0.5, 0), new Point(0.5, 1));
            }


            m_width = parentProperty["width"] != null ? parentProperty["width"].Value : m_width;
            m_dashArray = parentProperty["dashArray"] != null ? parentProperty["dashArray"].Value : m_dashArray;
            m_lineCap = parentProperty["linecap"] != null ? parentProperty["linecap"].Value : m_lineCap;
            m_lineJoin = parentProperty["linejoin"] != null ? parentProperty["linejoin"].Value : m_lineJoin;
            m_trans = parentProperty["transform"] != null ? parentProperty["transform"].Value : m_trans;
            // The stroke colour is rebuilt from the opacity digits and the six RGB digits of
            // m_stroke, in the same way as the fill.
            m_shapeStroke = m_stroke != string.Empty ? "#" + m_strokeOpacity + m_stroke.Substring(1, 6) : string.Empty;
            m_shapeFillColor = parentProperty["fillColor"] != null ? parentProperty["fillColor"].Value : m_shapeFillColor;

            endTop_Style = parentProperty["endTopType"] != null ? parentProperty["endTopType"].Value : endTop_Style;

            // Because the recursive call comes last, an enclosing group's attributes overwrite the
            // element's own where both are present, and m_shapeStroke and m_shapeFill are rebuilt
            // from the merged values.
            if (parentNode.ParentNode != null && parentNode.ParentNode.Name == "g")
            {

                ReadParentNode(parentNode.ParentNode);
            }
        }

        /// <summary>
        /// 通过节点名称、类型初步解析，生成对应的图形
        /// </summary>
        /// <param name="node"></param>
        /// <param name="type"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadElement(XmlNode node, string type)
        {
            try
            {
                // Width, dashes, cap, join and transform are cleared for each element, while
                // colours, opacities, fill and end style carry over from earlier elements.
                m_width = m_dashArray = m_lineCap = m_lineJoin = m_trans = string.Empty;
                // Elements are dispatched by node name; unknown names are ignored.
                if (node.Name == "g")//通过节点名称来区分类型
                {
                    ReadGroup(node);
                }
                else if (node.Name == "line")
                {
                    ReadLineNode(node);
                }
                else if (node.Name == "rect")
                {
                    ReadRectNode(node);
                }
                else if (node.Name == "ellipse")
                {
                    ReadEllipseNode(node);
                }
                else if ((type == open_pagetype.draw) && (node.Name == "cone"))  //通过类型来区分3d模型
                {
                    ReadConeNode(node);
                }
                else if ((type == open_pagetype.draw) && (node.Name == "cylinder"))
                {
                    ReadCylinderNode(node);
                }
                else if (node.Name == "image")
                {
                    ReadImageNode(node);
                }
                else if (node.Name == "officefile")
                {
                    ReadOfficeNode(node);
                }
                else if (node.Name == "video")
                {
                    ReadVideoNode(node);
                }
                else if (node.Name == "flash")
                {
                    ReadFlashNode(node);
                }
                else if ((type == open_pagetype.draw) && (node.Name == "audio"))
                {
                    ReadAudioNode(node);
                }
                else if (node.Name == "textNode")
                {
                    ReadTextNode(node);
                }
                else if (node.Name == "Text")//表格文本
                {
                    ReadTextTableNode(node);
                }
                else if (node.Name == "arrow")
                {
                    ReadArrowNode(node);
                }
                else if (node.Name == "stroke")
                {
                    ReadStrokeNode(node);
                }
                else if (node.Name == "path")
                {
                    // A path element is matched against every path in the document whose pathclass
                    // is set and whose id equals this element's page attribute. For each match,
                    // pathclass picks the shape reader by EnumElements name, and the reader is
                    // called once per match.
                    XmlNodeList nodelist = m_doc.GetElementsByTagName("path");
                    foreach (XmlNode nodeList in nodelist)
                    {
                        XmlAttributeCollection node1 = nodeList.Attributes;
                        if (node1["pathclass"] != null)
                        {
                            string strptah = node1["pathclass"].Value;
                            string id = node1["id"].Value;
                            string strNode = node.Attributes["page"].Value;
                            if (id == strNode)
                            {
                                if (strptah == CustomCommand.EnumElements.DiamondNode.ToString())
                                {
                                    ReadDiamondNode(node);
                                }
                                else if (strptah == CustomCommand.EnumElements.ParallelogramNode.ToString())
                                {
                                    ReadParallelogramNode(node);
                                }
                                else if (strptah == CustomCommand.EnumElements.TriangleNode.ToString())
                                {
                                    ReadTriangleNode(node);
                                }
                                else if (strptah == CustomCommand.EnumElements.TrapezoidNode.ToString())
                                {
                                    ReadTrapeziaNode(node);
                                }
                                else if ((type == open_pagetype.draw) && (strptah == CustomCommand.EnumElements.CubeNode.ToString()))
                                {
                                    ReadCubeNode(node);
                                }
                                else if ((type == open_pagetype.draw) && (strptah == CustomCommand.EnumElements.CuboidNode.ToString()))
                                {
                                    ReadCuboidNode(node);
                                }


                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // A failure in any reader is logged here and only that element is skipped; the
                // remaining elements of the page are still read.
                DrawViewLog.WriteLog(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// 读取知识库文件中的TextNode内容
        /// </summary>
        /// <param name="textNode"></param>
        /// <param name="textBoxNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReadTextElement(XmlNode textNode, TextBoxNode textBoxNode, List<string> listIndex, List<string> listIndent, List<string> listMarginLeft)
        {
            try
            {
                //非空
                if (textNode != null)
                {

                    int index = 0;
                    int indexIndent = 0;
                    int indexMargin = 0;
                    //遍历子节点
                    foreach (XmlNode node in textNode.ChildNodes)
                    {

                        if (node == null) continue;
                        if (node.Name == "AllText")
                        {
                            //迭代遍历子节点属性
                            if (node.ChildNodes != null)
                            {
                                // Recurses over textNode's children with the same three lists.
                                foreach (XmlNode child in textNode.ChildNodes)
                                {
                                    ReadTextElement(child, textBoxNode, listIndex, listIndent, listMarginLeft);
                                }
                            }
                            //获得子节点的属性集合
                            XmlAttributeCollection childAttrs = node.Attributes;
                            // A solid foreground comes from the foreground attribute; both
                            // gradient colours replace it with a vertical gradient.
                            Brush foreground = childAttrs["foreground"] != null ? new SolidColorBrush((Color)ColorConverter.ConvertFromString(childAttrs["foreground"].Value)) : null;  //前景色
                            var tempFillColor = childAttrs["gradientStartColor"] != null ? childAttrs["gradientStartColor"].Value : null;
                            var m_shapeFillColor = childAttrs["gradientEndColor"] != null ? childAttrs["gradientEndColor"].Value : null;
                            if ((tempFillColor != null) && (m_shapeFillColor != null))
                            {
                                foreground = new LinearGradientBrush((Color)ColorConverter.ConvertFromString(tempFillColor), (Color)ColorConverter.ConvertFromString(m_shapeFillColor), new Point(0.3, 0), new Point(0.3, 1));
                            }
                            string text = childAttrs["text"] != null ? childAttrs["text"].Value : ""; //文本内容
                            string imageRef = childAttrs["imageRef"] != null ? childAttrs["imageRef"].Value : null;
                            if (imageRef != null)
                            {
                                ImageBrush ib = new ImageBrush();
                                ib.TileMode = TileMode.Tile;
                                // The image repeats once per character: for the text "abcd", the
                                // viewport width is 0.25. Line breaks are not counted.
                                var length = 1.0 / text.Replace("\n", "").Length;
                                ib.Viewport = new System.Windows.Rect(0, 0, length, 1);
                                // The program's own style images are saved as pack URIs of its resources; any other
                                // reference must lie in the extracted folder.
                                ib.ImageSource = new BitmapImage(new Uri(imageRef.StartsWith("pack://application:", StringComparison.OrdinalIgnoreCase) ? imageRef
                                    : GetTempFilePath(Path.Combine(m_tempFiles, imageRef)), UriKind.RelativeOrAbsolute));
                                foreground = ib;
                            }
                            // The fallback font and the fallback size of 16 apply when the
                            // attributes are absent.
                            string fontFamily = childAttrs["fontFamily"] != null ? childAttrs["fontFamily"].Value : Application.Current.FindResource("FontBRKK").ToString();   //字体
                            string fontSize = childAttrs["fontSize"] != null ? childAttrs["fontSize"].Value : "16";  //字号
                            FontStretch fontStretch = FontStretches.Normal;    //字体宽度
                            // Stretch, style and weight are matched by name; an unknown name keeps
                            // Normal.
                            if (childAttrs["fontStretch"] != null)
                            {
                                switch (childAttrs["fontStretch"].Value)
                                {
                                    case "Condensed":
                                        fontStretch = FontStretches.Condensed;
                                        break;
                                    case "Expanded":
                                        fontStretch = FontStretches.Expanded;
                                        break;
                                    case "ExtraCondensed":
                                        fontStretch = FontStretches.ExtraCondensed;
                                        break;
                                    case "ExtraExpanded":
                                        fontStretch = FontStretches.ExtraExpanded;
                                        break;
                                    case "Medium":
                                        fontStretch = FontStretches.Medium;
                                        break;
                                    case "Normal":
                                        fontStretch = FontStretches.Normal;
                                        break;
                                    case "SemiCondensed":
                                        fontStretch = FontStretches.SemiCondensed;
                                        break;
                                    case "SemiExpanded":
                                        fontStretch = FontStretches.SemiExpanded;
                                        break;
                                    case "UltraCondensed":
                                        fontStretch = FontStretches.UltraCondensed;
                                        break;
                                    case "UltraExpanded":
                                        fontStretch = FontStretches.UltraExpanded;
                                        break;
                                }
                            }
                            FontStyle fontStyle = FontStyles.Normal;    //字体样式
                            if (childAttrs["fontStyle"] != null)
                            {
                                switch (childAttrs["fontStyle"].Value)
                                {
                                    case "Normal":
                                        fontStyle = FontStyles.Normal;
                                        break;
                                    case "Italic":
                                        fontStyle = FontStyles.Italic;
                                        break;
                                    case "Oblique":
                                        fontStyle = FontStyles.Oblique;
                                        break;
                                }
                            }
                            FontWeight fontWeight = FontWeights.Normal;   //字重
                            if (childAttrs["fontWeight"] != null)
                            {
                                switch (childAttrs["fontWeight"].Value)
                                {
                                    case "Black":
                                        fontWeight = FontWeights.Black;
                                        break;
                                    case "Bold":
                                        fontWeight = FontWeights.Bold;
                                        break;
                                    case "DemiBold":
                                        fontWeight = FontWeights.DemiBold;
                                        break;
                                    case "ExtraBlack":
                                        fontWeight = FontWeights.ExtraBlack;
                                        break;
                                    case "ExtraBold":
                                        fontWeight = FontWeights.ExtraBold;
                                        break;
                                    case "ExtraLight":
                                        fontWeight = FontWeights.ExtraLight;
                                        break;
                                    case "Heavy":
                                        fontWeight = FontWeights.Heavy;
                                        break;
                                    case "Light":
                                        fontWeight = FontWeights.Light;
                                        break;
                                    case "Medium":
                                        fontWeight = FontWeights.Medium;
                                        break;
                                    case "Normal":
                                        fontWeight = FontWeights.Normal;
                                        break;
                                    case "Regular":
                                        fontWeight = FontWeights.Regular;
                                        break;
                                    case "SemiBold":
                                        fontWeight = FontWeights.SemiBold;
                                        break;
                                    case "Thin":
                                        fontWeight = FontWeights.Thin;
                                        break;
                                    case "UltraBlack":
                                        fontWeight = FontWeights.UltraBlack;
                                        break;
                                    case "UltraBold":
                                        fontWeight = FontWeights.UltraBold;
                                        break;
                                    case "UltraLight":
                                        fontWeight = FontWeights.UltraLight;
                                        break;
                                }
                            }
                            var baselineAlignment = childAttrs["baselineAlignment"] != null ? childAttrs["baselineAlignment"].Value : "";

                            // nums is the number of empty paragraphs inserted before this run,
                            // each taking the next indent and margin entries from the lists.
                            int nums = 0;

                            if (index == 0)
                            {
                                // For the first run, listIndex[0] is halved with integer division:
                                // "4" gives two empty paragraphs, using indent and margin entries
                                // 1 and 2.
                                nums = (int.Parse(listIndex[index]) / 2);
                                for (int i = 0; i < nums; i++)
                                {
                                    textBoxNode.SetText("", Convert.ToInt32(listIndent[indexIndent += 1]), double.Parse(listMarginLeft[indexMargin += 1]), null);
                                }
                                // With no empty paragraphs, a single one is added using the
                                // current entries; unreadable or out-of-range entries fall back to
                                // 0.
                                if (nums == 0)
                                {
                                    int indent = 0;
                                    int marginLeft = 0;
                                    try
                                    {
                                        marginLeft = Convert.ToInt32(listMarginLeft[indexMargin]);
                                    }
                                    catch (Exception)
                                    {
                                        marginLeft = 0;
                                    }
                                    try
                                    {
                                        indent = Convert.ToInt32(listIndent[indexIndent]);
                                    }
                                    catch (Exception)
                                    {
                                        indent = 0;
                                    }
                                    textBoxNode.SetText("", indent, marginLeft, null);
                                }
                            }
                            else
                            {
                                // Example: listIndex values 9 and 4 give (9 - 4 - 1) / 2 = 2 empty
                                // paragraphs; a failed parse or an out-of-range entry uses 0.
                                nums = (int.Parse(listIndex[index]) - int.Parse(listIndex[index - 1]) - 1) / 2;
                                for (int i = 0; i < nums; i++)
                                {
                                    int indent = 0;
                                    double marginLeft = 0;
                                    try
                                    {
                                        indent = int.Parse(listIndent[indexIndent += 1]);
                                    }
                                    catch
                                    {
                                        indent = 0;
                                    }
                                    try
                                    {
                                        marginLeft = int.Parse(listMarginLeft[indexMargin += 1]);
                                    }
                                    catch
                                    {
                                        marginLeft = 0;
                                    }
                                    textBoxNode.SetText("", indent, marginLeft, null);
                                }
                            }
                            // The run is added with its font, colour, baseline and decorations; a
                            // non-empty underline attribute sets Underline, and the color
                            // attribute sets the run background.
                            textBoxNode.SetText(text, 0, null,
                                new TextParameter()
                                {
                                    foreground = foreground,
                                    fontFamily = new FontFamily(fontFamily),
                                    fontSize = Double.Parse(fontSize),
                                    fontStretch = fontStretch,
                                    fontStyle = fontStyle,
                                    fontWeight = fontWeight,
                                    baselineAlignment = (BaselineAlignment)Enum.Parse(typeof(BaselineAlignment), baselineAlignment),
                                    textDecorations = childAttrs["underline"].Value != "" ? TextDecorations.Underline : null,
                                    background = childAttrs["color"] != null ? new SolidColorBrush((Color)ColorConverter.ConvertFromString(childAttrs["color"].Value)) : null
                                });
                            // index advances by the run's length in characters and is then used as
                            // the next position in listIndex.
                            index += text.Count();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.ToString());
            }
        }
        #endregion
    }
}

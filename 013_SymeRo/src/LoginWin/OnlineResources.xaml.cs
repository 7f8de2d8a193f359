/*
 * Shows three paged lists of online resources (courseware, materials and digital textbooks) inside
 * one user control, and opens a resource's details when an item is clicked. Filter panels, type
 * selectors and the search box all feed the shared SelectionList and type fields, then call
 * CoursewareClass, MaterialClass or BookTypeClass. Those methods send a web request, rebuild the
 * matching wrap panel and store the result total. The pager buttons then use that total with
 * OnlinePage, subjectPage or BookPage to fetch another block of 20 rows. Row controls report
 * clicks through the mouse handlers, which fetch detail data and pass it to the host through
 * actionHelper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DrawView_CommonLib;
using DrawView_UIResource;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// OnlineResources.xaml 的交互逻辑
    /// </summary>
    public partial class OnlineResources : UserControl
    {
        /// <summary>
        /// Cache file for the materials filter conditions. TabResources_Selected tests whether it
        /// exists, and GetSubjectHttpData fills it. The "//" is appended to the temp folder path
        /// exactly as written.
        /// </summary>
        private string address = CommonVariable.s_TempFilePath + "//subject.xml";
        private string Bookaddress = CommonVariable.s_TempFilePath + "//Textbook.xml";
        /// <summary>
        /// Material type sent with every materials request. It is set by the subjectResources type
        /// selector and cleared by InitializeQuery.
        /// </summary>
        private string MaterialType = "";

        /// <summary>
        /// Type values for the courseware and textbook lists. They are sent with each page request
        /// so that paging keeps the type last chosen in each panel.
        /// </summary>
        private string onlineType = "";
        private string bookType = "";
        /// <summary>
        /// Total row count taken from the last CoursewareClass result, and the zero-based page
        /// shown. OnlinePage divides this total by 20 to find how many pages exist.
        /// </summary>
        public int OnlinePageCount;
        public int OnlinePageIndex = 0;


        public int subjectPageCount;
        public int subjectPageIndex = 0;

        public int TeachingPageCount;
        public int TeachingPageIndex = 0;
        /// <summary>
        /// Busy flags for subjectPage and BookPage. While a flag is true, another call to that
        /// method returns at once, so pager clicks cannot start overlapping loads.
        /// </summary>
        private bool subjectPageBool = false;
        private bool BookPageBool = false;

        /// <summary>
        /// Filter values keyed "Grade", "Subject" and "Press". All three keys must always exist,
        /// because every query reads them through the indexer, and a missing key would throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> SelectionList;
        /// <summary>
        /// Copy of the filters as they stood when MaterialClass or BookTypeClass last started. The
        /// materials search button reads this copy instead of SelectionList.
        /// </summary>
        private Dictionary<string, string> CollectList;
        /// <summary>
        /// Filter group name remembered from the last filter click. When a click arrives from a
        /// different group, actionCoursewareBtnName clears all three filters.
        /// </summary>
        private string OnlineTypeName = "小学";

        /// <summary>
        /// Window commands raised to the host by the close, shrink and magnify buttons. Each is
        /// called only when something is attached.
        /// </summary>
        public Action CloseWindows;
        public Action ShrinkWindows;
        public Action MagnifyWindows;

        /// <summary>
        /// Receives the detail record built in View_MouseUp. It is invoked on the worker thread, so
        /// a handler that touches UI must marshal to the dispatcher itself.
        /// </summary>
        public Action<CollectHelper> actionHelper;
        /// <summary>
        /// Called before every reload triggered by a tab, type, filter or reset, so the host can
        /// clear its own state first.
        /// </summary>
        public Action ClearAction;

         
        public OnlineResources()
        {
            InitializeComponent();
            // Both dictionaries are created with all three keys set to empty, which means no
            // filter on grade, subject or press.
            SelectionList = new Dictionary<string, string>();
            SelectionList.Add("Grade", "");
            SelectionList.Add("Subject", "");
            SelectionList.Add("Press", "");

            CollectList = new Dictionary<string, string>();
            CollectList.Add("Grade", "");
            CollectList.Add("Subject", "");
            CollectList.Add("Press", "");

            // The courseware and materials condition panels share one filter handler and one reset
            // handler. A button in either panel therefore updates the same SelectionList.
            onlinecourseware.OnlineselectionCondition.actionBtnName += new Action<string, string, string, string>(actionCoursewareBtnName);
            subjectResources.subjectselectionCondition.actionBtnName += new Action<string, string, string, string>(actionCoursewareBtnName);

            onlinecourseware.OnlineselectionCondition.ClearCondition += new Action(InitializeQuery);
            subjectResources.subjectselectionCondition.ClearCondition += new Action(InitializeQuery);
            subjectResources.MaterialType += new Action<string>(materialTypeAction);
            onlinecourseware.OnlineType += new Action<string>(OnlineTypeAction);
            NumberTeaching.NumberTeachingType += new Action<string>(NumberTeachingTypeAction);

            // Running the detach/attach pair here leaves each pager button with exactly one click
            // handler.
            Clearaction();
            InrestAction();
        }

        #region 上一页，下一页

        /// <summary>
        /// Detaches the six pager handlers and hides all three pagers. Removing a handler that is
        /// not attached does nothing, so calling this first and InrestAction second never doubles a
        /// handler, however often the pair runs.
        /// </summary>
        public void Clearaction()
        {
            onlinecourseware.btnNextPage.Click -= BtnNextPage_Click;
            onlinecourseware.btnPrePage.Click -= BtnPrePage_Click;
            subjectResources.btnNextPage.Click -= subjectPageBtnNextPage_Click;
            subjectResources.btnPrePage.Click -= subjectBtnPrePage_Click;
            NumberTeaching.btnNextPage.Click -= BookPageBtnNextPage_Click;
            NumberTeaching.btnPrePage.Click -= BookBtnPrePage_Click;

            subjectResources.SplPage.Visibility = Visibility.Hidden;
            onlinecourseware.SplPage.Visibility = Visibility.Hidden;
            NumberTeaching.SplPage.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Attaches the pager handlers again and shows all pagers. A later query result hides a
        /// pager again when its total is under 20.
        /// </summary>
        private void InrestAction()
        {
            onlinecourseware.btnNextPage.Click += BtnNextPage_Click;
            onlinecourseware.btnPrePage.Click += BtnPrePage_Click;
            subjectResources.btnNextPage.Click += subjectPageBtnNextPage_Click;
            subjectResources.btnPrePage.Click += subjectBtnPrePage_Click;
            NumberTeaching.btnNextPage.Click += BookPageBtnNextPage_Click;
            NumberTeaching.btnPrePage.Click += BookBtnPrePage_Click;

            subjectResources.SplPage.Visibility = Visibility.Visible;
            onlinecourseware.SplPage.Visibility = Visibility.Visible;
            NumberTeaching.SplPage.Visibility = Visibility.Visible;
        }


        private void BtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // The index is increased before OnlinePage checks the range. OnlinePage returns
            // without loading when the index is past the last page.
            OnlinePageIndex++;
            OnlinePage(OnlinePageIndex);
        }

        private void BtnPrePage_Click(object sender, RoutedEventArgs e)
        {
            // The index is clamped at 0. When already on the first page, the click does nothing
            // and no request is sent.
            OnlinePageIndex--;
            if (OnlinePageIndex < 0)
            {
                OnlinePageIndex = 0;
                return;
            }
            OnlinePage(OnlinePageIndex);
        }

        /// <summary>
        /// 在线课件
        /// </summary>
        /// <param name="index"></param>
        public void OnlinePage(int index)
        {
            var num = "";
            // Page count is the total divided by 20, rounded up. For example, a total of 45 gives
            // 45 / 20 = 2, the remainder 5 adds one, so there are 3 pages and indexes 0 to 2 are
            // valid. A total of 0 gives 0 pages, so any index returns here.
            var pageNum = OnlinePageCount / 20;
            pageNum = OnlinePageCount % 20 > 0 ? pageNum + 1 : pageNum;
            if (pageNum == 1 || index >= pageNum)
            {
                return;
            }

            // Row offset of the requested page. Index 2 gives "40", which is sent under the
            // "showCount" key, while "currentPage" carries the page size 20.
            num = (20 * index).ToString();

            // The new thread only queues the work onto the dispatcher. The request, the checks and
            // the panel update all run on the UI thread, which allows the nested Dispatcher.Invoke
            // calls and the direct reads of ImportText.
            var Loadthread = new System.Threading.Thread(delegate ()
            {
                var JsonData = new JsonData();
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Parameter list of alternating key and value, passed as it stands. The search
                    // box text goes under "Rname", and the current filter values and courseware
                    // type follow.
                    var interMethodParameters = new string[]
                    {
                        "Rname",
                        ImportText.Text,
                        "Grade",
                        SelectionList["Subject"],
                        "Subject",
                        SelectionList["Grade"],
                        "Press",
                         SelectionList["Press"],
                         "Types",
                        onlineType,
                        "showCount",
                        num,
                        "currentPage",
                        "20"
                    };

                    // A null result is handled as a lost connection. A non-null result with
                    // IsSucceed false is handled as a server error code.
                    JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.onlineResources, EnumApiType.PartOneA, interMethodParameters);

                    if (JsonData == null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            var NetworkConnectionFailed = Application.Current.FindResource("NetworkConnectionFailed").ToString();
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        });
                        return;
                    }
                    if (!JsonData.IsSucceed)
                    {
                        //错误提示
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // InterfaceCode maps status codes to resource keys for this API
                            // method. Only a code found in the map shows a message; any other
                            // failed code returns silently.
                            Dictionary<string, string> dict = DrawView.GetInstance().InterfaceCode(EnumApiMethod.onlineResources);
                            if (dict.Count != 0)
                            {
                                foreach (var item in dict)
                                {
                                    if (JsonData.StatusCode == item.Key)
                                    {
                                        Application.Current.Dispatcher.Invoke(() =>
                                        {
                                            MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                        });
                                        break;
                                    }
                                }
                            }
                        }));
                        return;
                    }
                    // The old rows are cleared only after a successful response, so a failed
                    // request leaves the current page on screen.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        onlinecourseware.wplFolder.Children.Clear();
                    });

                    if (JsonData.data == null)
                    {
                        return;
                    }

                    var serializer = new JavaScriptSerializer();
                    // The returned data string is deserialized into NewJsonFormat, and its rows
                    // are the items shown on the page.
                    var list = serializer.Deserialize<NewJsonFormat>(JsonData.data);
                    var lists = list.rows;
                    foreach (var item in lists)
                    {
                        // Each row is queued on the dispatcher as its own action. Queued actions
                        // of equal priority run in order, so they run after the Clear above. Each
                        // closure captures its own loop item.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CollectOperation collectoperation = new CollectOperation();
                            collectoperation.Id = item.Id.ToString();
                            collectoperation.ThumbUrl = item.ThumbUrl;
                            collectoperation.Schoolid = item.Schoolid;
                            collectoperation.Rname = item.Rname;
                            collectoperation.Clickcount = item.Clickcount;
                            collectoperation.Createuser = item.Createuser;
                            collectoperation.pressname = item.pressname;
                            collectoperation.gradeName = item.gradeName;
                            collectoperation.ReMark = item.ReMark;
                            collectoperation.url = item.url;
                            collectoperation.Collection = item.Collection;

                            // Each row becomes a CollectListView. Its mouse handlers let a simple
                            // click, without a drag, open the details.
                            var cli = new DrawViewMedia.CollectListView(collectoperation, false);
                            cli.MouseDown += View_MouseDown;
                            cli.MouseMove += View_MouseMove;
                            cli.MouseUp += View_MouseUp;

                            onlinecourseware.wplFolder.Children.Add(cli);
                        }));
                    }
                }));
            });
            Loadthread.Start();
        }



        /// <summary>
        /// 课件教材 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void subjectPageBtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            subjectPageIndex++;
            subjectPage(subjectPageIndex);
        }

        /// <summary>
        /// 课件教材 上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void subjectBtnPrePage_Click(object sender, RoutedEventArgs e)
        {
            subjectPageIndex--;
            if (subjectPageIndex < 0)
            {
                subjectPageIndex = 0;
                return;
            }
            subjectPage(subjectPageIndex);
        }

        /// <summary>
        /// 课件教材
        /// </summary>
        /// <param name="index"></param>
        public void subjectPage(int index)
        {
            // A call made while an earlier load is still in progress is dropped rather than
            // queued.
            if (subjectPageBool)
            {
                return;
            }

            subjectPageBool = true;
            var num = "";
            var pageNum = subjectPageCount / 20;
            pageNum = subjectPageCount % 20 > 0 ? pageNum + 1 : pageNum;
            // Every early exit must reset the flag, otherwise all later subjectPage calls would
            // return at once.
            if (pageNum == 1 || index >= pageNum)
            {
                subjectPageBool = false;
                return;
            }

            num = (20 * index).ToString();


            var Loadthread = new System.Threading.Thread(delegate ()
            {
                var JsonData = new JsonData();

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var interMethodParameters = new string[]
                    {
                        "Rname",
                        ImportText.Text,
                        "Grade",
                        SelectionList["Subject"],
                        "Subject",
                        SelectionList["Grade"],
                        "Press",
                        SelectionList["Press"],
                        "Types",
                        MaterialType,
                        "showCount",
                        num,
                        "currentPage",
                        "20"
                    };

                    JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.MaterialResources, EnumApiType.PartOneA, interMethodParameters);

                    if (JsonData == null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            var NetworkConnectionFailed = Application.Current.FindResource("NetworkConnectionFailed").ToString();
                            // The flag is also reset on the failure paths, so that the pager can
                            // be used again after an error.
                            subjectPageBool = false;
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        });
                        return;
                    }
                    if (!JsonData.IsSucceed)
                    {
                        //错误提示
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            subjectPageBool = false;
                            Dictionary<string, string> dict = DrawView.GetInstance().InterfaceCode(EnumApiMethod.MaterialResources);
                            if (dict.Count != 0)
                            {
                                foreach (var item in dict)
                                {
                                    if (JsonData.StatusCode == item.Key)
                                    {
                                        Application.Current.Dispatcher.Invoke(() =>
                                        {
                                            MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                        });
                                        break;
                                    }
                                }
                            }
                        }));
                        return;
                    }
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        subjectResources.wplFolder.Children.Clear();
                    });

                    if (JsonData.data == null)
                    {
                        subjectPageBool = false;
                        return;
                    }

                    var serializer = new JavaScriptSerializer();
                    var list = serializer.Deserialize<NewJsonFormat>(JsonData.data);
                    var lists = list.rows;

                    foreach (var item in lists)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CollectOperation collectoperation = new CollectOperation();
                            collectoperation.Id = item.Id.ToString();
                            collectoperation.ThumbUrl = item.ThumbUrl;
                            collectoperation.Schoolid = item.Schoolid;
                            collectoperation.Rname = item.Rname;
                            collectoperation.Clickcount = item.Clickcount;
                            collectoperation.Createuser = item.Createuser;
                            collectoperation.pressname = item.pressname;
                            collectoperation.gradeName = item.gradeName;
                            collectoperation.ReMark = item.ReMark;
                            collectoperation.url = item.url;
                            collectoperation.Collection = item.Collection;
                            var cli = new DrawViewMedia.CollectListView(collectoperation, false);
                            cli.MouseDown += View_MouseDown;
                            cli.MouseMove += View_MouseMove;
                            cli.MouseUp += View_MouseUp;
                            subjectResources.wplFolder.Children.Add(cli);
                        }));

                    }
                    // The flag clears when this dispatcher action ends. The queued row additions
                    // run after that.
                    subjectPageBool = false;
                }));
            });
            Loadthread.Start();
        }




        /// <summary>
        /// 数字教材 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BookPageBtnNextPage_Click(object sender, RoutedEventArgs e)
        {
            TeachingPageIndex++;
            BookPage(TeachingPageIndex);
        }

        /// <summary>
        /// 数字教材 上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BookBtnPrePage_Click(object sender, RoutedEventArgs e)
        {
            TeachingPageIndex--;
            if (TeachingPageIndex < 0)
            {
                TeachingPageIndex = 0;
                return;
            }
            BookPage(TeachingPageIndex);
        }

        /// <summary>
        /// 教材
        /// </summary>
        /// <param name="index"></param>
        public void BookPage(int index)
        {
            // Same paging rules as subjectPage: 20 rows per page, the offset sent as "showCount",
            // and a busy flag against overlapping calls.
            if (BookPageBool)
            {
                return;
            }

            BookPageBool = true;
            var num = "";
            var pageNum = TeachingPageCount / 20;
            pageNum = TeachingPageCount % 20 > 0 ? pageNum + 1 : pageNum;
            if (pageNum == 1 || index >= pageNum)
            {
                BookPageBool = false;
                return;
            }

            num = (20 * index).ToString();


            var Loadthread = new System.Threading.Thread(delegate ()
            {
                var JsonDataNumberTeaching = new JsonData();

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var interMethodParameters = new string[]
                    {
                         "Rname",
                         ImportText.Text,
                         "Grade",
                         SelectionList["Subject"],
                         "Subject",
                         SelectionList["Grade"],
                         "Press",
                         SelectionList["Press"],
                         "Types",
                         bookType,
                         "showCount",
                         num,
                         "currentPage",
                         "20"
                    };
                    JsonDataNumberTeaching = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.NumberOfTextBook, EnumApiType.PartOneA, interMethodParameters);

                    if (JsonDataNumberTeaching == null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            var NetworkConnectionFailed = Application.Current.FindResource("NetworkConnectionFailed").ToString();
                            BookPageBool = false;
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        }));
                        return;
                    }
                    if (!JsonDataNumberTeaching.IsSucceed)
                    {
                        // On a server error the flag is reset before the status code lookup, so
                        // the lookup and the message do not hold up the pager.
                        BookPageBool = false;
                        //错误提示
                        Dictionary<string, string> dict = DrawView.GetInstance().InterfaceCode(EnumApiMethod.NumberOfTextBook);

                        if (dict.Count != 0)
                        {
                            foreach (var item in dict)
                            {
                                if (JsonDataNumberTeaching.StatusCode == item.Key)
                                {
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                        DrawViewLog.WriteLog(JsonDataNumberTeaching.Message + "," + JsonDataNumberTeaching.StatusCode);
                                        BookPageBool = false;
                                    });

                                    break;
                                }
                            }
                        }


                        return;
                    }
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        NumberTeaching.wplFolder.Children.Clear();
                    }));

                    if (JsonDataNumberTeaching.data == null)
                    {
                        BookPageBool = false;
                        return;
                    }

                    var serializer = new JavaScriptSerializer();
                    var list = serializer.Deserialize<NewJsonFormat>(JsonDataNumberTeaching.data);
                    var lists = list.rows;


                    foreach (var item in lists)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CollectOperation collectoperation = new CollectOperation();
                            collectoperation.Id = item.Id.ToString();
                            collectoperation.ThumbUrl = item.ThumbUrl;
                            collectoperation.Schoolid = item.Schoolid;
                            collectoperation.Rname = item.Rname;
                            collectoperation.Clickcount = item.Clickcount;
                            collectoperation.Createuser = item.Createuser;
                            collectoperation.pressname = item.pressname;
                            collectoperation.gradeName = item.gradeName;
                            collectoperation.ReMark = item.ReMark;
                            collectoperation.url = item.url;
                            collectoperation.Collection = item.Collection;
                            // Textbook rows pass true as the second CollectListView argument,
                            // while courseware and material rows pass false.
                            var cli = new DrawViewMedia.CollectListView(collectoperation, true);
                            cli.MouseDown += View_MouseDown;
                            cli.MouseMove += View_MouseMove;
                            cli.MouseUp += View_MouseUp;
                            NumberTeaching.wplFolder.Children.Add(cli);
                        }));

                    }
                    BookPageBool = false;
                }));
            });
            Loadthread.Start();
        }
        #endregion


        #region 类型调取函数
        private void materialTypeAction(string type)
        {
            // Storing the type first means later pager clicks send it too. The query then reloads
            // from the first page with empty search text and the current filters.
            MaterialType = type;
            if (null != ClearAction)
            {
                ClearAction();
            }
            Clearaction();
            InrestAction();
            MaterialClass("", SelectionList["Subject"], SelectionList["Grade"], SelectionList["Press"], type);
        }

        private void OnlineTypeAction(string type)
        {
            // Same sequence as materialTypeAction, applied to the courseware list.
            onlineType = type;
            if (null != ClearAction)
            {
                ClearAction();
            }
            Clearaction();
            InrestAction();
            CoursewareClass("", SelectionList["Subject"], SelectionList["Grade"], SelectionList["Press"], type);
        }

        private void NumberTeachingTypeAction(string type)
        {
            // Same sequence as materialTypeAction, applied to the textbook list.
            bookType = type;
            if (null != ClearAction)
            {
                ClearAction();
            }
            Clearaction();
            InrestAction();
            BookTypeClass("", SelectionList["Subject"], SelectionList["Grade"], SelectionList["Press"], type);
        }
        #endregion

        #region 按钮初始化调取函数
        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        /// <param name="TypeName"></param>
        /// <param name="BtnName"></param>
        /// <param name="type"></param>
        private void actionCoursewareBtnName(string name, string TypeName, string BtnName, string type)
        {
            // Handles a filter button in either condition panel. Changing group resets all
            // filters; the type argument clears one related key; TypeName then stores the clicked
            // value. Any exception is logged and the reload is skipped.
            try
            {
                if (null != ClearAction)
                {
                    ClearAction();
                }
                Clearaction();
                InrestAction();
                // Example: with OnlineTypeName equal to the incoming name, no reset happens here.
                // A click of type "Press" with TypeName "Press" and BtnName "X" clears Grade and
                // then sets Press to "X", leaving Subject as it was.
                if (OnlineTypeName != name)
                {
                    SelectionList["Grade"] = "";
                    SelectionList["Subject"] = "";
                    SelectionList["Press"] = "";
                }
                // Each type clears a different key from the one it names: "Press" clears Grade,
                // "Subject" clears Subject, "Grade" clears Press.
                if (type == "Press")
                {
                    SelectionList["Grade"] = "";
                }
                else if (type == "Subject")
                {
                    SelectionList["Subject"] = "";
                }
                else if (type == "Grade")
                {
                    SelectionList["Press"] = "";
                }

                if (TypeName == "Grade")
                {
                    SelectionList["Grade"] = BtnName;
                }
                else if (TypeName == "Subject")
                {
                    SelectionList["Subject"] = BtnName;
                }
                else if (TypeName == "Press")
                {
                    SelectionList["Press"] = BtnName;
                }
                // Only the courseware and materials tabs reload here. The group name is remembered
                // only when one of them is selected, and the type is sent empty.
                if (TabOnlineCourseware.IsSelected)
                {
                    OnlineTypeName = name;
                    CoursewareClass("", SelectionList["Subject"], SelectionList["Grade"], SelectionList["Press"], "");
                }
                else if (TabResources.IsSelected)
                {
                    OnlineTypeName = name;
                    MaterialClass("", SelectionList["Subject"], SelectionList["Grade"], SelectionList["Press"], "");
                }

            }
            catch (Exception ex)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
            }

        }

        /// <summary>
        /// 初始化查询条件
        /// </summary>
        private void InitializeQuery()
        {
            if (null != ClearAction)
            {
                ClearAction();
            }
            Clearaction();
            InrestAction();
            // A new dictionary with all three keys empty replaces the old one. The three type
            // fields are cleared as well, so the next query and all paging run without filters.
            SelectionList = new Dictionary<string, string>();
            SelectionList.Add("Grade", "");
            SelectionList.Add("Subject", "");
            SelectionList.Add("Press", "");

            MaterialType = "";
            bookType = "";
            onlineType = "";

            if (TabOnlineCourseware.IsSelected)
            {
                CoursewareClass("", "", "", "", "");
            }
            else if (TabResources.IsSelected)
            {
                // The foreach casts each child to CheckBox, so CheckWrap must hold only CheckBox
                // children, or an InvalidCastException is thrown.
                foreach (CheckBox cb in subjectResources.CheckWrap.Children)
                {
                    cb.IsChecked = false;
                }
                MaterialClass("", "", "", "", "");
            }
        }
        #endregion

        
       
        #region 鼠标拖动调取函数
        /// <summary>
        /// 鼠标松开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_MouseUp(object sender, MouseButtonEventArgs e)
        {

            // The try block only covers creating and starting the thread. Exceptions inside the
            // thread body are not caught by this handler.
            try
            {
                var Loadthread = new System.Threading.Thread(delegate ()
                {
                    // m_IsMove is read on the worker thread. Only a press and release with no
                    // mouse move between them counts as a click and fetches details.
                    if (!m_IsMove)
                    {
                        var JsonData = new JsonData();
                        var ListView = sender as DrawViewMedia.CollectListView;
                        var interMethodParameters = new string[]
                        {
                            "operation",ListView.Id
                        };
                        JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.SearchDetailed, EnumApiType.PartOneA, interMethodParameters);
                        // The combined check is safe because the null case returns first. The
                        // error branch then reads JsonData only when it is non-null.
                        var IsSucceed = JsonData != null && JsonData.IsSucceed;

                        if (JsonData == null)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                var NetworkConnectionFailed = Application.Current.FindResource("NetworkConnectionFailed").ToString();
                                MessageBoxEx.TimeShow(NetworkConnectionFailed);
                            });
                            return;
                        }
                        if (!IsSucceed)
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                //错误提示
                                Dictionary<string, string> dict = DrawView.GetInstance().InterfaceCode(EnumApiMethod.SearchDetailed);
                                if (dict.Count != 0)
                                {
                                    foreach (var item in dict)
                                    {
                                        if (JsonData.StatusCode == item.Key)
                                        {
                                            Application.Current.Dispatcher.Invoke(() =>
                                            {
                                                MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                            });
                                            break;
                                        }
                                    }
                                }
                            }));
                            DrawViewLog.WriteLog(JsonData.Message);
                            return;
                        }
                        CollectHelper helper = new CollectHelper();
                        // The detail data is parsed as one JSON object. Each key read below must
                        // be present, because a missing key yields null and ToString on null
                        // throws.
                        JObject jarr = (JObject)JsonConvert.DeserializeObject(JsonData.data);
                        helper.Id = jarr["Id"].ToString();
                        helper.ThumbURL = jarr["ThumbUrl"].ToString();
                        helper.Subjects = jarr["Subject"].ToString();
                        helper.PublishingHouse = jarr["Publisher"].ToString();
                        helper.SaidName = jarr["Rname"].ToString();
                        helper.Author = jarr["Publisher"].ToString();
                        helper.IsCollection = jarr["Collection"].ToString();
                        helper.CoursewareIntroduce = jarr["ReMark"].ToString();
                        helper.CoursewareSlideImg = jarr["CoursewareSlideImg"].ToString();
                        helper.Address = jarr["Url"].ToString();
                        // The helper goes to the host before the second request, so the host has
                        // the details even if the LookSource call fails.
                        actionHelper?.Invoke(helper);

                        var JsonDataSubject = new JsonData();
                        string[] interMethodParametersURL = new string[]
                        {
                            "operation", helper.Id
                        };
                        // The second request uses the same record Id. After a success nothing more
                        // is done in this method.
                        JsonDataSubject = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.LookSource, EnumApiType.PartOneA, interMethodParametersURL);
                        // JsonDataSubject is checked for null before IsSucceed is read.
                        if (JsonDataSubject == null)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                var NetworkConnectionFailed = Application.Current.FindResource("NetworkConnectionFailed").ToString();
                                MessageBoxEx.TimeShow(NetworkConnectionFailed);
                            });
                            return;
                        }
                        bool IsSucceedURL = JsonDataSubject.IsSucceed;
                        if (!IsSucceedURL)
                        {
                            string FailedGetLessonURL = Application.Current.FindResource("FailedGetLessonURL").ToString();
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                //错误提示
                                Dictionary<string, string> dict = DrawView.GetInstance().InterfaceCode(EnumApiMethod.LookSource);
                                if (dict.Count != 0)
                                {
                                    foreach (var item in dict)
                                    {
                                        if (JsonDataSubject.StatusCode == item.Key)
                                        {
                                            Application.Current.Dispatcher.Invoke(() =>
                                            {
                                                MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                            });
                                            break;
                                        }
                                    }
                                }

                            }));
                            return;
                        }



                    }
                });
                Loadthread.Start();
            }
            catch (Exception ex)
            {
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// Set to false on mouse down and to true on any mouse move over a row. View_MouseUp reads
        /// it to tell a click from a drag.
        /// </summary>
        private bool m_IsMove = false;
        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_MouseMove(object sender, MouseEventArgs e) { m_IsMove = true; }

        /// <summary>
        /// 按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_MouseDown(object sender, MouseButtonEventArgs e) { m_IsMove = false; }
        #endregion

        #region 关闭放大缩小
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Raises the host's close action when one is attached; otherwise the click does
            // nothing.
            if (null != CloseWindows)
            {
                CloseWindows();
            }
        }

        /// <summary>
        /// 缩小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnShrink_Click(object sender, RoutedEventArgs e)
        {
            // Raises the host's shrink action when one is attached.
            if (null != ShrinkWindows)
            {
                ShrinkWindows();
            }
        }

        /// <summary>
        /// 放大
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMagnify_Click(object sender, RoutedEventArgs e)
        {
            // Raises the host's magnify action when one is attached.
            if (null != MagnifyWindows)
            {
                MagnifyWindows();
            }

        }
        #endregion

        #region 搜索内容与函数
        /// <summary>
        /// 搜索按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchBtn_Click(object sender, RoutedEventArgs e)
        {
            // The search runs only when logged in and connected; otherwise the click returns and
            // the button stays enabled. On an exception the button is enabled again and the
            // message is logged.
            try
            {
                if (DrawView.GetInstance().m_Islogin)
                {
                    if (NetCore.IsConnectedInternet())
                    {
                        // Empty search text returns before the button is disabled, so the button
                        // stays usable.
                        if (string.IsNullOrEmpty(ImportText.Text))
                        {
                            return;
                        }

                        // The button stays disabled until the query thread calls SearchType.
                        ImageButton editimg = sender as ImageButton;
                        editimg.IsEnabled = false;

                        if (TabOnlineCourseware.IsSelected)
                        {
                            CoursewareClass(ImportText.Text, SelectionList["Subject"], SelectionList["Grade"], SelectionList["Press"], onlineType);
                        }
                        else if (TabResources.IsSelected)
                        {
                            // The materials search reads CollectList, the filters saved when
                            // MaterialClass or BookTypeClass last started, rather than the live
                            // SelectionList.
                            MaterialClass(ImportText.Text, CollectList["Subject"], CollectList["Grade"], CollectList["Press"], MaterialType);
                        }
                        else
                        {
                            // Any tab other than courseware and materials is searched with blank
                            // grade, subject and press, and only the textbook type.
                            BookTypeClass(ImportText.Text, "", "", "", bookType);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                ImageButton editimg = sender as ImageButton;
                editimg.IsEnabled = true;
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
            }
        }


        /// <summary>
        /// 按钮可用
        /// </summary>
        private void SearchType()
        {
            // Re-enables the search button from any thread by running on the dispatcher with a
            // blocking Invoke.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The button is found as an ImageButton inside the Grid named "btnSearch" in
                // ImportText's visual tree. Every ImageButton in that grid is enabled.
                var btnEdit = ChildObject.GetChildObject<Grid>(ImportText, "btnSearch");
                foreach (var ite in btnEdit.Children)
                {
                    if (ite is ImageButton)
                    {
                        var editimg = ite as ImageButton;
                        editimg.IsEnabled = true;
                    }
                }
            });
        }




        /// <summary>
        /// 提取资源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabResources_Selected(object sender, RoutedEventArgs e)
        {
            // Selecting the materials tab clears host and pager state, resets the condition panel
            // and loads the list without filters. The filter cache is filled from the server or
            // read from disk.
            try
            {
                if (null != ClearAction)
                {
                    ClearAction();
                }
                Clearaction();
                InrestAction();
                subjectResources.subjectselectionCondition.Init();

                // When the cache file is missing, the conditions are fetched only if logged in and
                // online; otherwise the panel is not initialised here.
                if (!File.Exists(address))
                {
                    if (DrawView.GetInstance().m_Islogin)
                    {
                        if (NetCore.IsConnectedInternet())
                        {
                            // The empty file is created and its handle closed before the fetch
                            // starts. GetSubjectHttpData then writes into this path.
                            File.Create(address).Dispose();
                            var Loadthread = new System.Threading.Thread(GetSubjectHttpData);
                            Loadthread.Start();
                        }
                    }
                }
                else
                {
                    // An existing cache file is read by subjectResources.Init directly, with no
                    // request.
                    subjectResources.Init();
                }
                // The first materials page loads at once and does not wait for the condition
                // fetch.
                MaterialClass("", "", "", "", "");
            }
            catch (Exception ex)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 提取资源
        /// </summary>
        private void GetSubjectHttpData()
        {
            // Runs on its own thread. It calls the conditions API with no parameters, writes the
            // returned data into the subject cache file and then initialises the materials panel.
            var JsonData = new JsonData();
            var Subject_XMLResources = "Subject_XMLResources";
            var Subject_Item = "Subject_Item";
            var NetworkConnectionFailed = Application.Current.FindResource("NetworkConnectionFailed").ToString();
            // A null result shows the connection message; a failed result shows the message mapped
            // to its status code, and nothing is written.
            JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.SubjectConditions, EnumApiType.PartTwo);

            if (JsonData == null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                });
                return;
            }

            var IsSucceed = JsonData.IsSucceed;
            if (!IsSucceed)
            {
                var Data = Application.Current.FindResource("MobileCacheData").ToString();
                Application.Current.Dispatcher.Invoke(() =>
                {
                    //错误提示
                    Dictionary<string, string> dict = DrawView.GetInstance().InterfaceCode(EnumApiMethod.SubjectConditions);
                    if (dict.Count != 0)
                    {
                        foreach (var item in dict)
                        {
                            if (JsonData.StatusCode == item.Key)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                });
                                break;
                            }
                        }
                    }
                });
                return;
            }
            // The data is written under the root and item names set above. subjectResources.Init
            // is then called from this worker thread.
            IncreaseCurrencyXML.AddXMLFile(JsonData.data, Subject_XMLResources, Subject_Item, address);
            subjectResources.Init();
        }


        /// <summary>
        /// 提取数字教材
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabBook_Selected(object sender, RoutedEventArgs e)
        {
            // The textbook tab follows the same cache-or-fetch steps as the materials tab, using
            // Bookaddress and NumberTeaching, then loads the first textbook page without filters.
            if (null != ClearAction)
            {
                ClearAction();
            }
            Clearaction();
            InrestAction();
            if (!File.Exists(Bookaddress))
            {
                if (DrawView.GetInstance().m_Islogin)
                {
                    // Here the file is created whenever the user is logged in, before the
                    // connection check. An offline selection therefore still creates an empty
                    // cache file.
                    File.Create(Bookaddress).Dispose();
                    if (NetCore.IsConnectedInternet())
                    {
                        var Loadthread = new System.Threading.Thread(GetBookHttpData);
                        Loadthread.Start();
                    }
                }
            }
            else
            {
                NumberTeaching.Init();
            }
            // The list query runs straight away, beside any condition fetch that is still running.
            BookTypeClass("", "", "", "", "");
        }

        /// <summary>
        /// 提取教材
        /// </summary>
        private void GetBookHttpData()
        {
            // Textbook counterpart of GetSubjectHttpData: it fetches the textbook conditions,
            // writes them into Bookaddress under the book root and item names, then initialises
            // NumberTeaching.
            var JsonData = new JsonData();
            var Subject_XMLResources = "Book_XMLResources";
            var Subject_Item = "Book_Item";
            var NetworkConnectionFailed = Application.Current.FindResource("NetworkConnectionFailed").ToString();
            JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.TextBookConditions, EnumApiType.PartTwo);

            if (JsonData == null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                });
                return;
            }

            var IsSucceed = JsonData.IsSucceed;
            if (!IsSucceed)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    //错误提示
                    Dictionary<string, string> dict = DrawView.GetInstance().InterfaceCode(EnumApiMethod.TextBookConditions);
                    if (dict.Count != 0)
                    {
                        foreach (var item in dict)
                        {
                            if (JsonData.StatusCode == item.Key)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                });
                                break;
                            }
                        }
                    }
                });
                return;
            }
            // The write and NumberTeaching.Init run on this worker thread, and only after a
            // successful response.
            IncreaseCurrencyXML.AddXMLFile(JsonData.data, Subject_XMLResources, Subject_Item, Bookaddress);
            NumberTeaching.Init();
        }
        #endregion

        /// <summary>
        /// 学习资料
        /// </summary>
        /// <param name="name"></param>
        /// <param name="Grade"></param>
        /// <param name="Subject"></param>
        /// <param name="Press"></param>
        /// <param name="MType"></param>
        private void MaterialClass(string name, string Grade, string Subject, string Press, string MType)
        {
            // Loads page 0 of the materials list for the given search text, filters and type. The
            // list is rebuilt, and the total and index used by subjectPage are reset. Nothing
            // happens unless logged in and connected.
            try
            {
                if (DrawView.GetInstance().m_Islogin)
                {
                    if (NetCore.IsConnectedInternet())
                    {
                        // Unlike the paging methods, the request itself runs on this worker
                        // thread. Only UI changes are sent to the dispatcher.
                        var Loadthread = new System.Threading.Thread(delegate ()
                        {
                            var NetworkConnectionFailed = Application.Current.FindResource("NetworkConnectionFailed").ToString();
                            var JsonDataSubject = new JsonData();
                            // "showCount" is sent empty, so this request asks for the first block,
                            // as opposed to the offsets sent by subjectPage.
                            var interMethodParameters = new string[]
                            {
                                "Rname",name,"Grade",Grade,"Subject",Subject,"Press",Press,"Types",MType,"showCount",String.Empty,"currentPage","20"
                            };
                            // The current grade, subject and press are saved to CollectList before the
                            // request. A later materials search reuses them.
                            CollectList["Subject"] = SelectionList["Subject"];
                            CollectList["Grade"] = SelectionList["Grade"];
                            CollectList["Press"] = SelectionList["Press"];
                            JsonDataSubject = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.MaterialResources, EnumApiType.PartOneA, interMethodParameters);
                            // IsSucceed is computed with a null guard so that it is safe to read
                            // before the null branch below.
                            bool IsSucceed = JsonDataSubject != null && JsonDataSubject.IsSucceed;

                            if (JsonDataSubject == null)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                                });
                                SearchType();
                                return;
                            }



                            if (!IsSucceed)
                            {
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    //错误提示
                                    Dictionary<string, string> dict = DrawView.GetInstance().InterfaceCode(EnumApiMethod.MaterialResources);
                                    if (dict.Count != 0)
                                    {
                                        foreach (var item in dict)
                                        {
                                            if (JsonDataSubject.StatusCode == item.Key)
                                            {
                                                Application.Current.Dispatcher.Invoke(() =>
                                                {
                                                    MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                                });
                                                break;
                                            }
                                        }
                                    }
                                }));
                                SearchType();
                                return;
                            }
                            // The clear is queued before any row additions. Dispatcher order
                            // ensures it runs first.
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                subjectResources.wplFolder.Children.Clear();
                            }));

                            if (JsonDataSubject.data == null)
                            {
                                return;
                            }

                            var serializer = new JavaScriptSerializer();
                            var list = serializer.Deserialize<NewJsonFormat>(JsonDataSubject.data);
                            // A missing result object or missing rows ends the thread without
                            // changing the count or the rows.
                            if (list == null || list.rows == null) { return; }
                            var lists = list.rows;

                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // int.Parse throws when the total is missing or not numeric. The
                                // exception is raised inside this dispatcher action, not in the
                                // try block around the thread start.
                                subjectPageCount = int.Parse(list.total);
                                // Each new query resets the page index to 0 and the total used by
                                // subjectPage.
                                subjectPageIndex = 0;

                                // Example: a total of 19 hides the pager and a total of 45 shows
                                // it. With exactly 20 the pager shows, but subjectPage finds a
                                // single page and returns without loading.
                                if (subjectPageCount < 20)
                                    subjectResources.SplPage.Visibility = Visibility.Hidden;
                                else
                                    subjectResources.SplPage.Visibility = Visibility.Visible;
                            }));
                            foreach (var item in lists)
                            {
                                // Rows are queued one action per item, in result order, behind the
                                // clear and count updates.
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    CollectOperation collectoperation = new CollectOperation();
                                    collectoperation.Id = item.Id.ToString();
                                    collectoperation.ThumbUrl = item.ThumbUrl;
                                    collectoperation.Schoolid = item.Schoolid;
                                    collectoperation.Rname = item.Rname;
                                    collectoperation.Clickcount = item.Clickcount;
                                    collectoperation.Createuser = item.Createuser;
                                    collectoperation.pressname = item.pressname;
                                    collectoperation.gradeName = item.gradeName;
                                    collectoperation.ReMark = item.ReMark;
                                    collectoperation.url = item.url;
                                    collectoperation.Collection = item.Collection;
                                    var cli = new DrawViewMedia.CollectListView(collectoperation, false);
                                    cli.MouseDown += View_MouseDown;
                                    cli.MouseMove += View_MouseMove;
                                    cli.MouseUp += View_MouseUp;

                                    subjectResources.wplFolder.Children.Add(cli);
                                }));
                                
                            }
                            // SearchType runs after a successful load and on the request error
                            // paths above.
                            SearchType();
                        });
                        Loadthread.Start();

                    }
                }
            }
            catch (Exception ex)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 数字教材
        /// </summary>
        /// <param name="Grade"></param>
        /// <param name="Subject"></param>
        /// <param name="Press"></param>
        /// <param name="MTypeID"></param>
        private void BookTypeClass(string name, string Grade, string Subject, string Press, string MTypeID)
        {
            // Textbook counterpart of MaterialClass. It loads the first block of NumberTeaching
            // rows, resets TeachingPageCount and TeachingPageIndex, and re-enables the search
            // button when done.
            try
            {
                if (DrawView.GetInstance().m_Islogin)
                {
                    if (NetCore.IsConnectedInternet())
                    {
                        var Loadthread = new System.Threading.Thread(delegate ()
                        {

                            var NetworkConnectionFailed = Application.Current.FindResource("NetworkConnectionFailed").ToString();
                            var JsonDataSubject = new JsonData();

                            var interMethodParameters = new string[]
                            {
                                     "Rname",name,"Grade",Grade,"Subject",Subject,"Press",Press,"Types",MTypeID,"showCount",string.Empty,"currentPage","20"
                            };
                            // Only Subject and Grade are saved to CollectList here. Press keeps
                            // whatever value an earlier MaterialClass call stored.
                            CollectList["Subject"] = SelectionList["Subject"];
                            CollectList["Grade"] = SelectionList["Grade"];
                            JsonDataSubject = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.NumberOfTextBook, EnumApiType.PartOneA, interMethodParameters);
                            bool IsSucceed = JsonDataSubject != null && JsonDataSubject.IsSucceed;

                            if (JsonDataSubject == null)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    
                                    MessageBoxEx.TimeShow(NetworkConnectionFailed);
                                });
                                SearchType();
                                return;
                            }



                            if (!IsSucceed)
                            {
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    //错误提示
                                    Dictionary<string, string> dict = DrawView.GetInstance().InterfaceCode(EnumApiMethod.NumberOfTextBook);
                                    if (dict.Count != 0)
                                    {
                                        foreach (var item in dict)
                                        {
                                            if (JsonDataSubject.StatusCode == item.Key)
                                            {
                                                Application.Current.Dispatcher.Invoke(() =>
                                                {
                                                    MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                                });
                                                break;
                                            }
                                        }
                                    }
                                }));
                                SearchType();
                                return;
                            }
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                NumberTeaching.wplFolder.Children.Clear();
                            }));

                            if (JsonDataSubject.data == null)
                            {
                                return;
                            }


                            var serializer = new JavaScriptSerializer();
                            var list = serializer.Deserialize<NewJsonFormat>(JsonDataSubject.data);
                            if (list == null || list.rows == null)
                            {
                                return;
                            }
                            var lists = list.rows;
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // Resetting the index means the next pager click starts from page
                                // 0 of this new result. The pager is hidden below 20 rows.
                                TeachingPageCount = int.Parse(list.total);
                                TeachingPageIndex = 0;

                                if (TeachingPageCount < 20)
                                    NumberTeaching.SplPage.Visibility = Visibility.Hidden;
                                else
                                    NumberTeaching.SplPage.Visibility = Visibility.Visible;
                            }));


                            foreach (var item in lists)
                            {
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    CollectOperation collectoperation = new CollectOperation();
                                    collectoperation.Id = item.Id.ToString();
                                    collectoperation.ThumbUrl = item.ThumbUrl;
                                    collectoperation.Schoolid = item.Schoolid;
                                    collectoperation.Rname = item.Rname;
                                    collectoperation.Clickcount = item.Clickcount;
                                    collectoperation.Createuser = item.Createuser;
                                    collectoperation.pressname = item.pressname;
                                    collectoperation.gradeName = item.gradeName;
                                    collectoperation.ReMark = item.ReMark;
                                    collectoperation.url = item.url;
                                    collectoperation.Collection = item.Collection;
                                    var cli = new DrawViewMedia.CollectListView(collectoperation, true);
                                    cli.MouseDown += View_MouseDown;
                                    cli.MouseMove += View_MouseMove;
                                    cli.MouseUp += View_MouseUp;
                                    NumberTeaching.wplFolder.Children.Add(cli);
                                }));

                            }
                            SearchType();
                        });
                        Loadthread.Start();
                    }

                }


            }
            catch (Exception ex)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// 拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // While the left button is held over a row, this starts a copy drag of the row's slide
            // image and then puts the same data on the clipboard.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var list = sender as DrawViewMedia.CollectListView;
                DataObject dataObj = new DataObject();
                var image = new System.Windows.Controls.Image();
                if (null == list.CoursewareSlideImg)
                {
                    return;
                }

                // The data format name joins the slide image and the display name with a comma.
                // The stored value is the slide image itself.
                dataObj.SetData(list.CoursewareSlideImg + "," + list.SaidName, list.CoursewareSlideImg);
                // DoDragDrop blocks until the drop ends or is cancelled. The clipboard is set only
                // after that.
                DragDrop.DoDragDrop(e.OriginalSource as DependencyObject, dataObj, DragDropEffects.Copy);

                // Passing true keeps the data on the clipboard after the application exits.
                System.Windows.Clipboard.SetDataObject(dataObj, true);
            }
        }
        /// <summary>
        /// 在线课件
        /// </summary>
        /// <param name="name"></param>
        /// <param name="Grade"></param>
        /// <param name="Subject"></param>
        /// <param name="Press"></param>
        /// <param name="MTypeID"></param>
        private void CoursewareClass(string name, string Grade, string Subject, string Press, string MTypeID)
        {
            // Courseware counterpart of MaterialClass. It starts its thread with no login or
            // connection check, rebuilds onlinecourseware's panel, and sets the total and index
            // used by OnlinePage.
            try
            {
                var JsonData = new JsonData();
                // The request runs on this worker thread. The result is stored in the JsonData
                // local declared outside the thread, and UI updates go to the dispatcher.
                var Loadthread = new System.Threading.Thread(delegate ()
                {
                    var NetworkConnectionFailed = Application.Current.FindResource("NetworkConnectionFailed").ToString();
                    var interMethodParameters = new string[]
                    {
                                "Rname",name,"Grade",Grade,"Subject",Subject,"Press",Press,"Types",MTypeID,"showCount",string.Empty,"currentPage","20"
                    };
                    JsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.onlineResources, EnumApiType.PartOneA, interMethodParameters);
                    bool IsSucceed = JsonData != null && JsonData.IsSucceed;

                    if (JsonData == null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                                {
                            
                            MessageBoxEx.TimeShow(NetworkConnectionFailed);
                        });
                        SearchType();
                        return;
                    }



                    if (!IsSucceed)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            //错误提示
                            Dictionary<string, string> dict = DrawView.GetInstance().InterfaceCode(EnumApiMethod.onlineResources);
                            if (dict.Count != 0)
                            {
                                foreach (var item in dict)
                                {
                                    if (JsonData.StatusCode == item.Key)
                                    {
                                        Application.Current.Dispatcher.Invoke(() =>
                                                {
                                                    MessageBoxEx.TimeShow(FindResource(item.Value).ToString());
                                                });
                                        break;
                                    }
                                }
                            }
                        }));
                        SearchType();
                        return;
                    }
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        onlinecourseware.wplFolder.Children.Clear();
                    }));




                    if (JsonData.data == null)
                    {
                        return;
                    }



                    var serializer = new JavaScriptSerializer();

                    var list = serializer.Deserialize<NewJsonFormat>(JsonData.data);
                    // Only the result object is checked here. The rows list is read without its
                    // own null check.
                    if (list == null)
                    {
                        return;
                    }
                    var lists = list.rows;

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // OnlinePage uses this total for its page count. For example, a total of
                        // 45 allows pages 0 to 2.
                        OnlinePageCount = int.Parse(list.total);
                        OnlinePageIndex = 0;
                        if (OnlinePageCount < 20)
                            onlinecourseware.SplPage.Visibility = Visibility.Hidden;
                        else
                            onlinecourseware.SplPage.Visibility = Visibility.Visible;
                    }));

                    foreach (var item in lists)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            CollectOperation collectoperation = new CollectOperation();
                            collectoperation.Id = item.Id.ToString();
                            collectoperation.ThumbUrl = item.ThumbUrl;
                            collectoperation.Schoolid = item.Schoolid;
                            collectoperation.Rname = item.Rname;
                            collectoperation.Clickcount = item.Clickcount;
                            collectoperation.Createuser = item.Createuser;
                            collectoperation.pressname = item.pressname;
                            collectoperation.gradeName = item.gradeName;
                            collectoperation.ReMark = item.ReMark;
                            collectoperation.url = item.url;
                            collectoperation.Collection = item.Collection;

                            var cli = new DrawViewMedia.CollectListView(collectoperation, false);
                            cli.MouseDown += View_MouseDown;
                            cli.MouseMove += View_MouseMove;
                            cli.MouseUp += View_MouseUp;


                            onlinecourseware.wplFolder.Children.Add(cli);
                        }));

                    }
                    // The search button is enabled again once all row additions are queued. They
                    // may still be waiting to run on the dispatcher.
                    SearchType();
                });
                Loadthread.Start();
            }
            catch (Exception ex)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
            }
        }
    }
}

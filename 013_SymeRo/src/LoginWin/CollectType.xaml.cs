/*
 * Searches the server for the text in ImportText under whichever of the three tabs is selected,
 * and shows each returned record as a CollectListView card in that tab's wrap panel. A search runs
 * WebCollect on a new thread. It reads the selected tab and the search text through the Dispatcher
 * and calls the server. It then either shows a timed message box (for no response or a mapped
 * failure code) or clears the panel and queues one card per record. All cards get MouseDown,
 * MouseMove and MouseUp handlers sharing m_IsMove, so a release without movement loads the card's
 * details. The window buttons and tab selections only forward to the public Action fields, which
 * the host assigns.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DrawView_CommonLib;
using SymeRo.DrawViewMedia;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SymeRo.LoginWin
{
    /// <summary>
    /// CollectType.xaml 的交互逻辑
    /// </summary>
    public partial class CollectType : UserControl
    {
        /// <summary>
        /// Receives each detail record built in View_MouseUp. It is invoked on that worker thread,
        /// not the UI thread, so a handler that touches WPF elements has to marshal to the
        /// Dispatcher itself. When it is null, the records are still built and counted but handed
        /// to no one.
        /// </summary>
        public Action<CollectHelper> actionHelper;

        /// <summary>
        /// Close, shrink and magnify requests are forwarded through these three fields to whatever
        /// hosts the control; each button handler skips the call when its field is null.
        /// </summary>
        public Action CloseWindows;

        public Action ShrinkWindows;

        public Action MagnifyWindows;

        /// <summary>
        /// Invoked from TabResouces_Selected each time the resources tab becomes selected; the
        /// null-conditional call makes an unassigned field a no-op.
        /// </summary>
        public Action ResoucesAction;

        /// <summary>
        /// Invoked the same way from TabSubiect_Selected when the book tab becomes selected.
        /// </summary>
        public Action BookAction;

        /// <summary>
        /// Click-versus-drag flag shared by the card handlers. View_MouseDown sets it false,
        /// View_MouseMove sets it true on any move over a card, and the thread started by
        /// View_MouseUp fetches details only while it is still false. It is written on the UI
        /// thread and read on worker threads.
        /// </summary>
        private bool m_IsMove;

        public CollectType()
        {
            InitializeComponent();
            // Starts in the no-movement state, so a release counts as a click until a move is
            // seen.
            m_IsMove = false;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            if (CloseWindows != null)
            {
                CloseWindows();
            }
        }

        private void BtnShrink_Click(object sender, RoutedEventArgs e)
        {
            if (ShrinkWindows != null)
            {
                ShrinkWindows();
            }
        }

        private void BtnMagnify_Click(object sender, RoutedEventArgs e)
        {
            if (MagnifyWindows != null)
            {
                MagnifyWindows();
            }
        }

        /// <summary>
        /// Each click starts another thread (a foreground thread by default), so network calls
        /// never block the UI thread. Two quick clicks run two searches that both clear and fill
        /// the same panel.
        /// </summary>
        private void SearchBtn_Click(object sender, RoutedEventArgs e)
        {
            Thread thread = new Thread(WebCollect);
            thread.Start();
        }

        private void WebCollect()
        {
            try
            {
                // A logged-out user or a failed connectivity check ends the search silently, with
                // no message shown.
                if (SymeRo.DrawView.GetInstance().m_Islogin == true)
                {
                    if (NetCore.IsConnectedInternet())
                    {
                        // The web requests run on this thread; only reading IsSelected and
                        // ImportText.Text and changing the panels go through the Dispatcher, so
                        // the window stays responsive while the server answers.
                        {
                            // Dispatcher.Invoke blocks this thread until the UI thread returns
                            // IsSelected, because WPF controls can only be read on the thread that
                            // owns them. The tabs are tested in order (courseware, resources,
                            // book), and only the first selected one is searched.
                            if (Application.Current.Dispatcher.Invoke(() => TabCourseware.IsSelected))
                            {
                                JsonData jsonData = new JsonData();
                                // Two-element request parameters: the string returned by
                                // ol99ukmDA(81416) and the current search text. All three tab
                                // branches build the same array; only the EnumApiMethod passed
                                // with it differs.
                                string[] searchParams = new string[2]
                                {
                                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(81416),
                                    Application.Current.Dispatcher.Invoke(() => ImportText.Text)
                                };
                                // A null result means the server gave no usable response. It is
                                // tested before IsSucceed is read, so the failure path never
                                // dereferences null.
                                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetOption, EnumApiType.GetCourseware, searchParams);
                                if (jsonData == null)
                                {
                                    Application.Current.Dispatcher.Invoke(delegate
                                    {
                                        // The message is looked up through Application.Current, so
                                        // it comes from application-level resources. The same key,
                                        // ol99ukmDA(5798), is used for every no-response case in
                                        // this control.
                                        string noResponseText = Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5798)).ToString();
                                        MessageBoxEx.TimeShow(noResponseText);
                                    });
                                    return;
                                }
                                if (!jsonData.IsSucceed)
                                {
                                    // On failure, InterfaceCode supplies a map from status code to
                                    // resource key for this method. The loop shows the first entry
                                    // whose key equals StatusCode; with no match, nothing is
                                    // shown. In this branch the message and code are logged
                                    // whenever the map is non-empty, even without a match.
                                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                    {
                                        Dictionary<string, string> iCode = DrawView.GetInstance().InterfaceCode(EnumApiMethod.GetOption);
                                        if (iCode.Count != 0)
                                        {
                                            foreach (KeyValuePair<string, string> codeMessage in iCode)
                                            {
                                                if (jsonData.StatusCode == codeMessage.Key)
                                                {
                                                    // This nested Invoke is already on the UI thread,
                                                    // where Dispatcher.Invoke runs the delegate
                                                    // directly. This FindResource is the control's own,
                                                    // so it searches the control's resources before the
                                                    // application's.
                                                    Application.Current.Dispatcher.Invoke(delegate
                                                    {
                                                        string text = FindResource(codeMessage.Value).ToString();
                                                        MessageBoxEx.TimeShow(text);
                                                    });
                                                    break;
                                                }
                                            }
                                            DrawViewLog.WriteLog(jsonData.Message + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(121842) + jsonData.StatusCode);
                                        }
                                    }));
                                    return;
                                }
                                // The clear uses a blocking Invoke before any card is queued, so
                                // the old cards are gone before new ones arrive.
                                Application.Current.Dispatcher.Invoke(() => courseware.wplFolder.Children.Clear());
                                // data must be a JSON array of CollectOperation objects. Otherwise
                                // Json.NET throws and the catch logs it, leaving the panel empty
                                // because it was already cleared.
                                List<CollectOperation> list = JsonConvert.DeserializeObject<List<CollectOperation>>(jsonData.data);
                                foreach (CollectOperation item in list)
                                {
                                    // Each card is queued with BeginInvoke after the panel was
                                    // cleared, so the cards are added in list order.
                                    Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                                    {
                                        // A fresh copy is built inside the UI callback: Id goes
                                        // through ToString and the other fields are copied as they
                                        // are. Each lambda captures its own item, because C# 5 and
                                        // later give every foreach iteration a new variable.
                                        CollectOperation cardData = new CollectOperation
                                        {
                                            Id = item.Id.ToString(),
                                            ThumbUrl = item.ThumbUrl,
                                            Schoolid = item.Schoolid,
                                            Rname = item.Rname,
                                            Clickcount = item.Clickcount,
                                            Createuser = item.Createuser,
                                            pressname = item.pressname,
                                            ReMark = item.ReMark,
                                            url = item.url,
                                            Collection = item.Collection
                                        };
                                        // The courseware and resources tabs pass false as the
                                        // second argument; only the book tab passes true.
                                        CollectListView card = new CollectListView(cardData, false);
                                        // Together these handlers make a press and release without
                                        // movement act as a click that opens the card's details.
                                        card.MouseDown += View_MouseDown;
                                        card.MouseMove += View_MouseMove;
                                        card.MouseUp += View_MouseUp;
                                        courseware.wplFolder.Children.Add(card);
                                    }));
                                }
                            }
                            else if (Application.Current.Dispatcher.Invoke(() => TabResouces.IsSelected))
                            {
                                JsonData webOnline = new JsonData();
                                string[] searchParams = new string[2]
                                {
                                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(81416),
                                    Application.Current.Dispatcher.Invoke(() => ImportText.Text)
                                };
                                webOnline = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetPicVideo, EnumApiType.GetCourseware, searchParams);
                                if (webOnline == null)
                                {
                                    Application.Current.Dispatcher.Invoke(delegate
                                    {
                                        string noResponseText = Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5798)).ToString();
                                        MessageBoxEx.TimeShow(noResponseText);
                                    });
                                    return;
                                }
                                if (!webOnline.IsSucceed)
                                {
                                    // Unlike the courseware branch, the message and code are
                                    // logged only when a code in the map matches StatusCode.
                                    Application.Current.Dispatcher.Invoke(delegate
                                    {
                                        Dictionary<string, string> iCode = DrawView.GetInstance().InterfaceCode(EnumApiMethod.GetPicVideo);
                                        if (iCode.Count != 0)
                                        {
                                            foreach (KeyValuePair<string, string> codeMessage in iCode)
                                            {
                                                if (webOnline.StatusCode == codeMessage.Key)
                                                {
                                                    DrawViewLog.WriteLog(webOnline.Message + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(121890) + webOnline.StatusCode);
                                                    Application.Current.Dispatcher.Invoke(delegate
                                                    {
                                                        string text = FindResource(codeMessage.Value).ToString();
                                                        MessageBoxEx.TimeShow(text);
                                                    });
                                                    break;
                                                }
                                            }
                                        }
                                    });
                                    return;
                                }
                                Application.Current.Dispatcher.Invoke(() => Resouces.wplFolder.Children.Clear());
                                // Counts the records queued so far, for the cap below.
                                int shownCount = 0;
                                List<CollectOperation> list = JsonConvert.DeserializeObject<List<CollectOperation>>(webOnline.data);
                                foreach (CollectOperation item in list)
                                {
                                    // The pre-increment counts an item before the test, so items 1
                                    // to 20 are shown and the 21st stops the loop. A list of 25
                                    // gives 20 cards; a list of 7 gives 7.
                                    if (++shownCount > 20)
                                    {
                                        break;
                                    }
                                    Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                                    {
                                        CollectOperation cardData = new CollectOperation
                                        {
                                            Id = item.Id.ToString(),
                                            ThumbUrl = item.ThumbUrl,
                                            Schoolid = item.Schoolid,
                                            Rname = item.Rname,
                                            Clickcount = item.Clickcount,
                                            Createuser = item.Createuser,
                                            ReMark = item.ReMark,
                                            pressname = item.pressname,
                                            url = item.url,
                                            Collection = item.Collection
                                        };
                                        CollectListView card = new CollectListView(cardData, false);
                                        card.MouseDown += View_MouseDown;
                                        card.MouseMove += View_MouseMove;
                                        card.MouseUp += View_MouseUp;
                                        // Only resource cards get this handler, so only they can
                                        // be dragged out as image data.
                                        card.PreviewMouseMove += View_PreviewMouseMove;
                                        Resouces.wplFolder.Children.Add(card);
                                    }));
                                }
                            }
                            else if (Application.Current.Dispatcher.Invoke(() => TabSubiect.IsSelected))
                            {
                                JsonData jsonData = new JsonData();
                                string[] searchParams = new string[2]
                                {
                                    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(81416),
                                    Application.Current.Dispatcher.Invoke(() => ImportText.Text)
                                };
                                jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetBook, EnumApiType.GetCourseware, searchParams);
                                if (jsonData == null)
                                {
                                    Application.Current.Dispatcher.Invoke(delegate
                                    {
                                        string noResponseText = Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5798)).ToString();
                                        MessageBoxEx.TimeShow(noResponseText);
                                    });
                                    return;
                                }
                                if (!jsonData.IsSucceed)
                                {
                                    // Logs and shows the message only for a status code found in
                                    // the map; an unknown code ends the search silently.
                                    Application.Current.Dispatcher.Invoke(delegate
                                    {
                                        Dictionary<string, string> iCode = DrawView.GetInstance().InterfaceCode(EnumApiMethod.GetBook);
                                        if (iCode.Count != 0)
                                        {
                                            foreach (KeyValuePair<string, string> codeMessage in iCode)
                                            {
                                                if (jsonData.StatusCode == codeMessage.Key)
                                                {
                                                    DrawViewLog.WriteLog(jsonData.Message + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(121934) + jsonData.StatusCode);
                                                    Application.Current.Dispatcher.Invoke(delegate
                                                    {
                                                        string text = FindResource(codeMessage.Value).ToString();
                                                        MessageBoxEx.TimeShow(text);
                                                    });
                                                    break;
                                                }
                                            }
                                        }
                                    });
                                    return;
                                }
                                // Cleared with a blocking Invoke before the cards are queued, for
                                // the same ordering reason as the courseware panel.
                                Application.Current.Dispatcher.Invoke(() => subiect.wplFolder.Children.Clear());
                                List<CollectOperation> list = JsonConvert.DeserializeObject<List<CollectOperation>>(jsonData.data);
                                foreach (CollectOperation item in list)
                                {
                                    Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                                    {
                                        CollectOperation cardData = new CollectOperation
                                        {
                                            Id = item.Id.ToString(),
                                            ThumbUrl = item.ThumbUrl,
                                            Schoolid = item.Schoolid,
                                            Rname = item.Rname,
                                            Clickcount = item.Clickcount,
                                            Createuser = item.Createuser,
                                            pressname = item.pressname,
                                            ReMark = item.ReMark,
                                            Collection = item.Collection,
                                            url = item.url
                                        };
                                        CollectListView card = new CollectListView(cardData, true);
                                        card.MouseDown += View_MouseDown;
                                        card.MouseMove += View_MouseMove;
                                        card.MouseUp += View_MouseUp;
                                        subiect.wplFolder.Children.Add(card);
                                    }));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the user sees nothing, and any panel
                // cleared earlier stays as it is.
                DrawViewLog.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// While the left button is down, starts a drag of the card's slide image. The data format
        /// name is the image value joined by the ol99ukmDA(81274) string and SaidName, and the
        /// stored data is the image value. DoDragDrop blocks until the drop ends. Only afterwards
        /// is the same object put on the clipboard, with copy true, so it remains there after the
        /// application exits.
        /// </summary>
        private void View_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                CollectListView collectListView = sender as CollectListView;
                DataObject dataObject = new DataObject();
                Image image = new Image();
                // A card without a slide image starts no drag and copies nothing to the clipboard.
                if (collectListView.CoursewareSlideImg == null)
                {
                    return;
                }
                dataObject.SetData(collectListView.CoursewareSlideImg + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(81274) + collectListView.SaidName, collectListView.CoursewareSlideImg);
                DragDrop.DoDragDrop(e.OriginalSource as DependencyObject, dataObject, DragDropEffects.Copy);
                Clipboard.SetDataObject(dataObject, copy: true);
            }
        }

        /// <summary>
        /// Resets the flag at the start of each press, so only movement after this press counts as
        /// a drag.
        /// </summary>
        private void View_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_IsMove = false;
        }

        /// <summary>
        /// Selecting the tab only raises the action; it does not start a search.
        /// </summary>
        private void TabResouces_Selected(object sender, RoutedEventArgs e)
        {
            ResoucesAction?.Invoke();
        }

        private void TabSubiect_Selected(object sender, RoutedEventArgs e)
        {
            BookAction?.Invoke();
        }

        /// <summary>
        /// Treats a release without movement as a click. It loads the card's details on a worker
        /// thread, hands each record to actionHelper, and counts a download per record. An
        /// exception inside the thread, such as a detail response that is not an array or a record
        /// that lacks a field, is only logged and ends the load.
        /// </summary>
        private void View_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Everything, including the m_IsMove test, runs on a new thread per release. A release
            // after movement therefore still starts a thread, which ends at once.
            Thread thread = new Thread(delegate ()
            {
                try
                {
                    if (!m_IsMove)
                    {
                        CollectListView card = sender as CollectListView;
                        JsonData webOnline = new JsonData();
                        // Asks for the card's details with its Id under the ol99ukmDA(28612) name.
                        // The same name pairs with each record's Id in the download-count request
                        // below.
                        string[] modelParams = new string[2]
                        {
                            btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(28612),
                            card.Id
                        };
                        webOnline = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.GetCoursewareModel, EnumApiType.Item, modelParams);
                        if (webOnline == null)
                        {
                            Application.Current.Dispatcher.Invoke(delegate
                            {
                                string noResponseText = Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5798)).ToString();
                                MessageBoxEx.TimeShow(noResponseText);
                            });
                            return;
                        }
                        if (!webOnline.IsSucceed)
                        {
                            // The text is looked up before the Invoke and captured by the
                            // delegate. The server message and status code are logged after the
                            // Invoke returns.
                            string Online_obtain2 = Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(86096)).ToString();
                            Application.Current.Dispatcher.Invoke(delegate
                            {
                                string text = Online_obtain2;
                                MessageBoxEx.TimeShow(text);
                            });
                            DrawViewLog.WriteLog(webOnline.Message + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(86056) + webOnline.StatusCode);
                            return;
                        }
                        // The payload must be a JSON array; anything else throws on the cast.
                        // Every field read below must exist, or the ToString call on a missing
                        // token throws. The catch below logs either.
                        JArray jArray = (JArray)JsonConvert.DeserializeObject(webOnline.data);
                        // For each record: build a CollectHelper from its fields, pass it to
                        // actionHelper, then post a download count for its Id. Three records give
                        // three helpers and up to three count requests.
                        foreach (JToken record in jArray)
                        {
                            CollectHelper collectHelper = new CollectHelper();
                            collectHelper.Id = record[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(25366)].ToString();
                            collectHelper.ThumbURL = record[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(86278)].ToString();
                            collectHelper.Subjects = record[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(6406)].ToString();
                            collectHelper.PublishingHouse = record[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(86298)].ToString();
                            collectHelper.SaidName = record[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(81416)].ToString();
                            collectHelper.Author = record[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(86298)].ToString();
                            collectHelper.IsCollection = record[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(92140)].ToString();
                            collectHelper.CoursewareIntroduce = record[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(6390)].ToString();
                            collectHelper.CoursewareSlideImg = record[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(86126)].ToString();
                            // The consumer receives the record before the count request, so it
                            // already has the record even if counting fails afterwards.
                            actionHelper?.Invoke(collectHelper);
                            JsonData jsonData = new JsonData();
                            string[] countParams = new string[2]
                            {
                                btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(28612),
                                collectHelper.Id
                            };
                            // A null response shows the no-response message and returns, and a
                            // failed response returns with no message. Either way, the remaining
                            // records are neither passed on nor counted.
                            jsonData = CommonHttpWebRequest.InvokeWebGetPost(EnumApiMethod.CoursewareDownloadCount, EnumApiType.Item, countParams);
                            if (jsonData == null)
                            {
                                Application.Current.Dispatcher.Invoke(delegate
                                {
                                    string text = Application.Current.FindResource(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5798)).ToString();
                                    MessageBoxEx.TimeShow(text);
                                });
                                return;
                            }
                            if (!jsonData.IsSucceed)
                            {
                                return;
                            }
                        }
                        // Reached only when every record was counted successfully; each early
                        // return above skips it.
                        m_IsMove = false;
                    }
                }
                catch (Exception ex)
                {
                    DrawViewLog.WriteLog(ex.Message);
                }
            });
            thread.Start();
        }

        /// <summary>
        /// Any movement over a card, with or without a button pressed, marks the current press as a
        /// move. The next MouseDown clears it, so hovering before a press does not block the click.
        /// </summary>
        private void View_MouseMove(object sender, MouseEventArgs e)
        {
            m_IsMove = true;
        }
    }
}

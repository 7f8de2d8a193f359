using DrawView_CommonLib;
using SymeRo.DrawViewPage;
using SymeRo.TeachingModel;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace SymeRo
{
    /// <summary>
    /// 一体机窗口和SessionPC通信实例
    /// </summary>
    public class DoubleClientSocket
    {
        /// <summary>
        /// Lazily created single instance, built under _lock by GetInstance.
        /// </summary>
        static DoubleClientSocket instance = null;
        static object _lock = new object();
        JavaScriptSerializer Serializer;
        /// <summary>
        /// Receive thread started by Connection; it runs recv until the socket fails or closes.
        /// </summary>
        Thread threadClient = null; //负责监听数据是否传递过来线程
        /// <summary>
        /// Shared by the receive thread and the send methods; null means there is no connection,
        /// and both a failed Connect and a receive failure set it back to null.
        /// </summary>
        public Socket socketClient = null;
        /// <summary>
        /// Double-checked locking: the unlocked test skips the lock once the instance exists, and
        /// the second test inside the lock stops two threads that both saw null from each building
        /// an instance.
        /// </summary>
        public static DoubleClientSocket GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new DoubleClientSocket();
                }
            }

            return instance;
        }
        bool IsPreview = false;
        /// <summary>
        /// Set to true after a Save command or when a Share command opens the QR window, and set
        /// back to false when stroke data or a preview message arrives.
        /// </summary>
        public bool IsSave = false;
        /// <summary>
        /// A contact counts as an eraser only when its width is greater than EraseX and its height
        /// is greater than EraseY; the same two values are the tolerance for resizing the eraser
        /// while it moves.
        /// </summary>
        public double EraseX = 30;
        public double EraseY = 30;
        /// <summary>
        /// Touch IDs that are erasing at the moment. Only the keys matter, since every stored value
        /// is true; an entry is added on an eraser Down or Move and removed on its Up.
        /// </summary>
        Dictionary<int, bool> eraseOrPen = new Dictionary<int, bool>();
        /// <summary>
        /// Time of each pen Down per touch ID. A large contact that moves within 500 ms of its pen
        /// Down turns the stroke into erasing.
        /// </summary>
        Dictionary<int, DateTime> PenDownTime = new Dictionary<int, DateTime>();
        /// <summary>
        /// One eraser size shared by every touch ID. It is reset to 0 by 0 on Up and taken again
        /// from the next contact.
        /// </summary>
        Size eraseSize;
        /// <summary>
        /// QR code window that the Share command toggles; it is closed when pen drawing starts
        /// while it is active.
        /// </summary>
        public QRCodeWin win;
        /// <summary>
        /// Private constructor, reached only through GetInstance. Besides creating the serializer
        /// it reads one setting from a config file that may be absent.
        /// </summary>
        DoubleClientSocket()
        {
            Serializer = new JavaScriptSerializer();
            try
            {
                // With no config file present the method returns and s_HLdoubleboard stays at
                // whatever value it already had.
                if (!File.Exists(CommonVariable.S_TempFilePath + XmlNodeConst.CONFIGPATH + ".dll")) return;
                System.Configuration.Configuration deviceconfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(CommonVariable.S_TempFilePath + XmlNodeConst.CONFIGPATH + ".dll");
                if (deviceconfig.AppSettings.Settings["hualandouble"] != null && !string.IsNullOrEmpty(deviceconfig.AppSettings.Settings["hualandouble"].Value))
                {
                    string value = deviceconfig.AppSettings.Settings["hualandouble"].Value;
                    // The dual-board flag is set only when the value matches this exact text; any
                    // other value leaves it unchanged.
                    if (value == "开启双板画兰展示")
                    {
                        CommonVariable.s_HLdoubleboard = true;
                    }
                }
            }
            catch (Exception e)
            {
                // A config read error is shown in a message box and the instance is still created.
                MessageBox.Show(e.Message);
            }
        }

        public void Connection()
        {
            // Only one connection is kept. A failed Connect or a lost connection clears
            // socketClient, so a later call connects again.
            if (socketClient != null) return;
            
            // A new socket is created on every attempt, so a socket closed after a failure is
            // never reused.
            socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPAddress ip = IPAddress.Parse(serverIP);
            IPEndPoint point = new IPEndPoint(ip, serverPort);
            try
            {
                // Connect blocks the calling thread until the connection is made or fails.
                socketClient.Connect(point);
            }
            catch (Exception)
            {
                // A connection failure is written to the console and the socket is cleared, so no
                // receive thread is started and a later call can connect again.
                Console.WriteLine("连接出现问题");
                socketClient.Close();
                socketClient = null;
                return;
            }
            //开启线程用来监听有没有数据传递过来
            threadClient = new Thread(recv);
            // A background thread does not keep the process alive after the windows close.
            threadClient.IsBackground = true;
            threadClient.Start();
        }

        public const string serverIP = "127.0.0.1";
        public const int serverPort = 5000;

        int socketmun = 0;

        /// <summary>
        /// Text received after the last complete terminator. It is kept between Receive calls so a
        /// message split over two reads is joined again.
        /// </summary>
        string pendingData = string.Empty;
        /// <summary>
        /// Complete messages that have not been handled yet; one read can hold several messages.
        /// </summary>
        Queue<string> pendingMessages = new Queue<string>();

        /// <summary>
        /// Runs on the receive thread until the socket fails. Each pass takes one complete message
        /// and sends it either to the preview path or to the touch-point path.
        /// </summary>
        public void recv()
        {
            while (true)
            {
                try
                {
                    // Every call allocates a fresh 1 MiB buffer. Received bytes are collected
                    // until the sender's "\0&END&" terminator is seen, and each complete message
                    // is queued and processed on its own. Incomplete text waits for more data.
                    byte[] buffer = new byte[1048576];
                    int length = 0;
                    string receiveStr = string.Empty;
                    // Reading continues only while no complete message is queued, so messages left
                    // over from an earlier read are handled before the socket is read again.
                    while (pendingMessages.Count == 0)
                    {
                        length = socketClient.Receive(buffer, 1048576, SocketFlags.None);
                        // A zero-length read means the peer has closed the connection. It is
                        // turned into a SocketException so the outer catch ends the thread and
                        // clears the socket.
                        if (length == 0)
                            throw new SocketException((int)SocketError.ConnectionReset);
                        // ASCII decoding maps each byte to exactly one character, so a read
                        // boundary can never split a character; bytes above 127 become question
                        // marks.
                        pendingData += Encoding.ASCII.GetString(buffer, 0, length);
                        // For example, pendingData "A\0&END&B\0&END&C" splits into A, B and C. A
                        // and B are queued and C stays pending, and empty parts from back-to-back
                        // terminators are dropped.
                        string[] parts = pendingData.Split(new string[] { "\0&END&" }, StringSplitOptions.None);
                        for (int i = 0; i < parts.Length - 1; i++)
                        {
                            if (parts[i].Length > 0)
                                pendingMessages.Enqueue(parts[i]);
                        }
                        pendingData = parts[parts.Length - 1];
                    }
                    receiveStr = pendingMessages.Dequeue();

                    // Each message has already been cut at the sender's "\0&END&" terminator;
                    // any leftover terminator text is removed before parsing.
                    receiveStr = receiveStr.Replace("\0&END&", "");
                    // A message containing "%{" is a preview payload; everything else is read as a
                    // JSON list of touch points.
                    if (receiveStr.Contains("%{"))
                    {
                        if (IsSave)
                            IsSave = false;

                        // Keeps only the text between the first and second percent signs; for
                        // "x%{...}%" the result is "{...}".
                        receiveStr = receiveStr.Split('%')[1].ToString();
                        string json = string.Empty;
                        try
                        {
                            // Json.NET parses the text and ToString writes it back as JSON.
                            // PreviewAddNewPage later calls JArray.Parse on it, so anything but an
                            // array ends in its message box.
                            json = JsonConvert.DeserializeObject(receiveStr).ToString();
                            // Invoke blocks this thread until the UI work is done, and an
                            // exception thrown in the callback comes back here to the inner catch.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                // In edit mode the course command is started and, during direct
                                // teaching, the pen tool is selected before preview pages are
                                // added.
                                if (PageToolCommand.GetInstance().curPageNode.curPageMode == CustomCommand.EnumPageMode.Edit)
                                {
                                    ExcuteCommonCommand.GetInstance(null).ExcuteCommand(CustomCommand.EnumCommonCmdType.StartCourserCommand);
                                    if (DrawView.GetInstance().IsDirectTeaching)
                                    {
                                        TeachingToolCommand.GetInstance().Pen(FullScreenManager.GetInstance().pageDrawing.penType);
                                        TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(FullScreenManager.GetInstance().pageDrawing.penType);
                                    }
                                }
                                else if (PageToolCommand.GetInstance().curPageNode.curPageMode == CustomCommand.EnumPageMode.FullScreen)
                                {
                                    // In full-screen mode the style toolbar is opened if its
                                    // border is hidden, and the window is brought forward by
                                    // briefly setting Topmost and then activating it.
                                    if (TeachingCommand.fullScreenWin.border.Visibility == Visibility.Collapsed)
                                        TeachingToolCommand.GetInstance().OperateStyleTool();
                                    TeachingCommand.fullScreenWin.Topmost = true;
                                    // When the desktop full-screen window is hidden, the UI first
                                    // returns to the home page and then selects the pen during
                                    // direct teaching.
                                    if (DeskTopCommand.GetInstance().fullScreenWin.Visibility != Visibility.Visible)
                                    {
                                        DeskTopCommand.GetInstance().HoverMenuOpertion(EnumHoverOperation.ReturnHomePage, string.Empty);
                                        if (DrawView.GetInstance().IsDirectTeaching)
                                        {
                                            TeachingToolCommand.GetInstance().Pen(FullScreenManager.GetInstance().pageDrawing.penType);
                                            TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(FullScreenManager.GetInstance().pageDrawing.penType);
                                        }
                                    }
                                    TeachingCommand.fullScreenWin.Topmost = false;
                                    TeachingCommand.fullScreenWin.Focus();
                                    TeachingCommand.fullScreenWin.Activate();
                                }

                                // Runs on the UI thread inside this callback, so PreviewAddNewPage
                                // can change pages and strokes directly.
                                PreviewAddNewPage(json);
                            });
                            
                        }
                        catch (Exception ex)
                        {
                            DrawViewLog.WriteLog("DeserializeObject出现错误:" + ex.Message.ToString());
                            // A parse or UI error skips only this message; the loop goes on with
                            // the next one.
                            continue;
                        }
                    }
                    else
                    {
                        List<TouchPointInfo> info = null;
                        try
                        {
                            // Uses JavaScriptSerializer, which maps the JSON array onto
                            // TouchPointInfo objects by property name.
                            info = JSONStringToList<TouchPointInfo>(receiveStr);
                        }
                        catch (Exception ex)
                        {
                            DrawViewLog.WriteLog("jsonstring2list出现错误:" + ex.Message.ToString());
                            // A malformed touch list is logged and skipped, like the preview
                            // branch, and the loop keeps receiving.
                            continue;
                        }

                        // Invoke keeps strokes in arrival order, because the next message is not
                        // read until this list has been drawn.
                        Application.Current.Dispatcher.Invoke(() =>
                        {

                            // Only the first element decides between a menu command and stroke
                            // data. The TouchOperate values on the other elements are ignored. An
                            // empty list throws here on the dispatcher, and that exception reaches
                            // the outer catch, which logs it and skips the message.
                            if (info[0].TouchOperate != EnumOperate.None)//如果是菜单操作
                            {
                                // Preview, PreviousPage and NextPage match a case but do nothing;
                                // RePreview runs the desktop command.
                                switch (info[0].TouchOperate)
                                {
                                    case EnumOperate.Preview:
                                        break;
                                    case EnumOperate.RePreview:
                                        MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.DeskTopCommand);
                                        break;
                                    case EnumOperate.PreviousPage:
                                        break;
                                    case EnumOperate.NextPage:
                                        break;
                                    // Each pen colour command selects the current pen type first
                                    // and then sets the colour, so the colour applies to the pen
                                    // tool and not to some other active tool.
                                    case EnumOperate.WhitePen:
                                        {
                                            TeachingToolCommand.GetInstance().Pen(FullScreenManager.GetInstance().pageDrawing.penType);
                                            TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(FullScreenManager.GetInstance().pageDrawing.penType);
                                            TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF")));
                                            break;
                                        }
                                    case EnumOperate.RedPen:
                                        {
                                            TeachingToolCommand.GetInstance().Pen(FullScreenManager.GetInstance().pageDrawing.penType);
                                            TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(FullScreenManager.GetInstance().pageDrawing.penType);
                                            TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFD92D49")));
                                            break;
                                        }
                                    case EnumOperate.YellowPen:
                                        {
                                            TeachingToolCommand.GetInstance().Pen(FullScreenManager.GetInstance().pageDrawing.penType);
                                            TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(FullScreenManager.GetInstance().pageDrawing.penType);
                                            TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF04FF39")));
                                            break;
                                        }
                                    case EnumOperate.Share:
                                        {
                                            // Share works as a toggle: the first command opens the
                                            // QR window on top and marks IsSave, and the next one
                                            // closes it and clears the field.
                                            if (win == null)
                                            {
                                                win = new QRCodeWin();
                                                win.Topmost = true;
                                                win.Show();
                                                IsSave = true;
                                            }
                                            else
                                            {
                                                win.Close();
                                                win = null;
                                            }
                                        }
                                        break;
                                    case EnumOperate.Vote:
                                        {
                                            // Vote also works as a toggle. It closes the vote
                                            // window only when both the helper slot and the
                                            // command's window exist; otherwise it runs the
                                            // quick-vote command.
                                            if (QuickVoteHelper.quickVoteWindows[0] != null && MenuToolCommand.GetInstance().quickVote != null)
                                            {
                                                QuickVoteHelper.quickVoteWindows[0] = null;
                                                MenuToolCommand.GetInstance().quickVote.Close();
                                            }
                                            else
                                            {
                                                MenuToolCommand.GetInstance().ExcuteCommand(EnumTeachingCommand.QuickVoteCommand);
                                            }
                                            break;
                                        }
                                    case EnumOperate.Save:
                                        // Saves the canvas image to the desktop; IsSave stays true
                                        // until the next stroke data or preview message.
                                        MenuToolCommand.GetInstance().SaveFileImgToDesktop();
                                        IsSave = true;
                                        break;
                                    case EnumOperate.Eraser:
                                        TeachingToolCommand.GetInstance().Clear();
                                        break;
                                    case EnumOperate.NewPage:
                                        // Passes the current page index, a fixed background brush
                                        // and the first element's TouchTag to AddPageNode;
                                        // PreviewAddNewPage later matches pages by this tag.
                                        PageToolCommand.GetInstance().AddPageNode(TeachingCommand.curPageIndex, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF333333")), info[0].TouchTag);
                                        break;
                                }
                            }
                            else//如果是pc端画的
                            {
                                if (IsSave)
                                    IsSave = false;

                                // Touch points are handled in list order, and each one goes either
                                // to the eraser or to the pen.
                                foreach (var item in info)
                                {
                                    Point p;

                                    p = new Point(item.TouchPointX, item.TouchPointY);
                                    // A point at (0, 0) ends processing of the rest of the list,
                                    // not just this point.
                                    if (p == new Point(0, 0))
                                    {
                                        break;
                                    }
                                    // Example: touch 5 presses as a pen and 300 ms later moves
                                    // with a 40 by 40 contact. Because 500 ms have not passed, its
                                    // PenDownTime entry stays and the test below turns the stroke
                                    // into erasing. At 600 ms the entry is removed here instead,
                                    // and the touch stays a pen for the rest of the stroke.
                                    if (item.TouchWidth > EraseX && item.TouchHeight > EraseY && item.TouchEvent == TouchState.Move && PenDownTime.Keys.Contains(item.TouchID))
                                    {
                                        if (PenDownTime[item.TouchID].AddMilliseconds(500) <= System.DateTime.Now)
                                        {
                                            PenDownTime.Remove(item.TouchID);
                                        }
                                    }

                                    // A touch erases if it presses down with a large contact, if
                                    // it is already erasing, or if it becomes large within 500 ms
                                    // of a pen Down.
                                    if (item.TouchWidth > EraseX && item.TouchHeight > EraseY && item.TouchEvent == TouchState.Down || eraseOrPen.ContainsKey(item.TouchID) || (item.TouchWidth > EraseX && item.TouchHeight > EraseY && item.TouchEvent == TouchState.Move && PenDownTime.Keys.Contains(item.TouchID)))
                                    {
                                        if (item.TouchEvent == TouchState.Move && PenDownTime.Keys.Contains(item.TouchID))
                                        {
                                            // On conversion the ink already drawn for this touch
                                            // is removed, so the short pen line laid down before
                                            // the contact grew is not left behind.
                                            FullScreenManager.GetInstance().pageDrawing.RemoveDrawingData(item.TouchID);
                                            PenDownTime.Remove(item.TouchID);
                                        }
                                        // State defaults to Up and is replaced below for Down and
                                        // Move events.
                                        EnumState state = EnumState.Up;
                                        if (item.TouchEvent == TouchState.Down)
                                        {
                                            // A new eraser press takes its size from this contact
                                            // and marks the touch as erasing, so its later events
                                            // come here even if the contact shrinks.
                                            eraseSize = new Size(item.TouchWidth, item.TouchHeight);
                                            state = EnumState.Down;
                                            eraseOrPen[item.TouchID] = true;
                                        }
                                        else if (item.TouchEvent == TouchState.Move)
                                        {
                                            // After an Up, or before any press, the size is 0 by
                                            // 0; the first Move then takes the size from its own
                                            // contact.
                                            if (eraseSize == new Size(0, 0))
                                            {
                                                eraseSize = new Size(item.TouchWidth, item.TouchHeight);
                                            }

                                            // The size changes only when both sides differ by more
                                            // than the thresholds. With the defaults, 60 by 60
                                            // followed by 100 by 95 changes it, but 60 by 60
                                            // followed by 80 by 100 does not, because the width
                                            // changed by only 20.
                                            if (Math.Abs(eraseSize.Height - item.TouchHeight) > EraseX && Math.Abs(eraseSize.Width - item.TouchWidth) > EraseY)
                                                eraseSize = new Size(item.TouchWidth, item.TouchHeight);
                                            state = EnumState.Move;
                                            eraseOrPen[item.TouchID] = true;
                                        }
                                        else if (item.TouchEvent == TouchState.Up)
                                        {
                                            // Lifting resets the shared size and frees the touch,
                                            // so once no other touch is erasing, pen drawing is
                                            // allowed again.
                                            eraseSize = new Size(0, 0);
                                            state = EnumState.Up;
                                            eraseOrPen.Remove(item.TouchID);
                                        }
                                        // The page eraser size uses the larger side of the raw
                                        // contact, even while eraseSize keeps an older value.
                                        FullScreenManager.GetInstance().teachingPageNode.eraserSize = Math.Max(item.TouchWidth, item.TouchHeight);
                                        TouchPressedData touchData = new TouchPressedData()
                                        {
                                            touchID = item.TouchID,
                                            point = p,
                                            state = state,
                                            timestamp = 0,
                                            size = eraseSize,
                                        };
                                        // The teaching mode is switched to gesture eraser before
                                        // the data is passed on, so TeachingModelOperate handles
                                        // it as erasing.
                                        FullScreenManager.GetInstance().state = EnumTeachingType.GuestureEraser;
                                        FullScreenManager.GetInstance().teachingPageNode.TeachingModelOperate(touchData);
                                    }
                                    else
                                    {
                                        // While any touch is erasing, pen events from every other
                                        // touch are ignored.
                                        if (eraseOrPen.Count == 0)
                                        {
                                            if (win != null && win.IsActive)
                                            {
                                                win.Close();
                                                win = null;
                                            }

                                            // The pen tool is selected again only when neither the
                                            // drawing layer nor the pressure layer is visible.
                                            if (TeachingCommand.fullScreenWin.drawingLayer.Visibility != Visibility.Visible && TeachingCommand.fullScreenWin.PressureLayer.Visibility != Visibility.Visible)
                                            {
                                                TeachingToolCommand.GetInstance().Pen(FullScreenManager.GetInstance().pageDrawing.penType);
                                                TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(FullScreenManager.GetInstance().pageDrawing.penType);
                                            }
                                            //记录笔画长时间按下后与松开的时间
                                            if (item.TouchEvent == TouchState.Down)
                                                PenDownTime[item.TouchID] = DateTime.Now;
                                            else if (item.TouchEvent == TouchState.Up)
                                            {
                                                // Lifting the pen ends the 500 ms window, so a large
                                                // contact on this ID later cannot take over a
                                                // finished stroke.
                                                if (PenDownTime.Keys.Contains(item.TouchID))
                                                    PenDownTime.Remove(item.TouchID);
                                            }
                                            // Pressure-pen mode draws on the pressure layer; every
                                            // other pen type draws on the page drawing layer.
                                            if (FullScreenManager.GetInstance().pageDrawing.penType == EnumTeachingType.PressurePen)
                                                FullScreenManager.GetInstance().pressureDrawing.DrawingStroke(item.TouchEvent, p, item.TouchID);
                                            else
                                                FullScreenManager.GetInstance().pageDrawing.DrawingStroke(item.TouchEvent, p, item.TouchID);
                                        }
                                    }
                                }
                            }
                        });
                    }

                }
                catch (Exception ex)
                {
                    // Errors are logged. A closed or failed socket ends the receive thread and
                    // clears socketClient so Connection can connect again; any other error only
                    // skips the current message.
                    DrawViewLog.WriteLog("recv出现错误:" + ex.Message.ToString());
                    // Only socket failures and a disposed socket end the thread. The buffered text
                    // and queue are dropped so a new connection starts with no leftover data.
                    if (ex is SocketException || ex is ObjectDisposedException)
                    {
                        try
                        {
                            socketClient.Close();
                        }
                        catch (Exception)
                        {
                        }
                        socketClient = null;
                        pendingData = string.Empty;
                        pendingMessages.Clear();
                        break;
                    }
                }
            }
        }

        //发送数据
        public void ClientSendMsg(string sendMsg)
        {
            // Encodes as UTF-8 and sends the text as it is, with no terminator added. Any failure,
            // including a null socket, is written to the console and not passed on.
            try
            {
                byte[] buffer = Encoding.UTF8.GetBytes(sendMsg);
                socketClient.Send(buffer);
            }
            catch (Exception)
            {
                Console.WriteLine("发送异常非常严重");
            }
        }
        /// <summary>
        /// Does nothing when there is no connection; otherwise it wraps the operation and value in
        /// a SendOperate object and sends its JSON.
        /// </summary>
        public void ClientSendOperate(Operate _operate, string _value)
        {
            if (socketClient == null) return;
            SendOperate prepare = new SendOperate();
            prepare.Operate = _operate;
            prepare.Value = _value;
            ClientSendMsg(JsonConvert.SerializeObject(prepare));
        }

        /// <summary>
        /// 监测socket是否与服务端连接
        /// </summary>
        /// <returns></returns>
        public bool IsSocketConnected()
        {
            // The field is copied to a local so the finally block restores the blocking mode on
            // the same socket even if socketClient is cleared meanwhile.
            Socket socket = socketClient;
            bool blockingState = socket.Blocking;
            try
            {
                byte[] tmp = new byte[1];

                socket.Blocking = false;
                // A zero-byte non-blocking send checks the connection state without sending any
                // data.
                socket.Send(tmp, 0, SocketFlags.None);
                return true;
            }
            catch (SocketException e)
            {
                //产生 10035 == WSAEWOULDBLOCK 错误，说明被阻止了，但是还是连接的
                if (e.NativeErrorCode.Equals(10035))
                    return true;
                else
                    return false;
            }
            finally
            {
                // The original blocking mode is put back whatever the result, so the receive
                // thread's blocking reads are not left non-blocking.
                socket.Blocking = blockingState;
            }
        }

        /// <summary>
        /// 字符串转List
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="JsonStr">json</param>
        /// <returns>List<T></returns>
        public List<T> JSONStringToList<T>(string JsonStr)
        {
            // Throws on malformed JSON; recv catches that and skips the message.
            return Serializer.Deserialize<List<T>>(JsonStr);
        }

        public T Deserialize<T>(string json)
        {
            // The instance exists only to get the runtime type, so T needs a public parameterless
            // constructor.
            T obj = Activator.CreateInstance<T>();
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                // DataContractJsonSerializer reads the UTF-8 bytes of a single JSON object into a
                // new T.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
                return (T)serializer.ReadObject(ms);
            }
        }

        /// <summary>
        /// Expects a JSON array whose objects are either pen-colour commands or pages with a Key
        /// and Strokes. Preview strokes are merged into the page whose Tag equals the Key, or into
        /// a reused or new page, and the last page touched becomes the current page.
        /// </summary>
        public void PreviewAddNewPage(string json)
        {
            try
            {
                // Any parse or shape error in the whole array ends in the catch below; strokes
                // added before the error stay on their pages.
                JArray ja = JArray.Parse(json);
                PageNode pagenode = null;

                //如果只有一个节点并且是空画布那就替换掉
                bool m_bMatch = false;
                // Decided once before the loop: a single page whose current node has no Tag is a
                // blank canvas that the first new key may take over.
                if (TeachingCommand.TeachingPages.Count == 1 && TeachingToolCommand.GetInstance().curPageNode.Tag == null)
                {
                    m_bMatch = true;
                }

                foreach (JObject item1 in ja)
                {
                    IsPreview = false;
                    // Elements are told apart by text. Any object whose JSON contains
                    // "TouchOperate" is read as a command, even if it also has Strokes.
                    if (item1.ToString().Contains("TouchOperate"))
                    {
                        TouchPointInfo info = Deserialize<TouchPointInfo>(item1.ToString());
                        // Only the three pen colours are handled here; other operations in a
                        // preview are ignored.
                        switch (info.TouchOperate)
                        {
                            case EnumOperate.WhitePen:
                                {
                                    TeachingToolCommand.GetInstance().Pen(FullScreenManager.GetInstance().pageDrawing.penType);
                                    TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(FullScreenManager.GetInstance().pageDrawing.penType);
                                    TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFFFF")));
                                    break;
                                }
                            case EnumOperate.RedPen:
                                {
                                    TeachingToolCommand.GetInstance().Pen(FullScreenManager.GetInstance().pageDrawing.penType);
                                    TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(FullScreenManager.GetInstance().pageDrawing.penType);
                                    TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFD92D49")));
                                    break;
                                }
                            case EnumOperate.YellowPen:
                                {
                                    TeachingToolCommand.GetInstance().Pen(FullScreenManager.GetInstance().pageDrawing.penType);
                                    TeachingToolCommand.GetInstance().m_teachingTool.pens.PenButtonClick(FullScreenManager.GetInstance().pageDrawing.penType);
                                    TeachingToolCommand.GetInstance().PenColorChanged(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF04FF39")));
                                    break;
                                }
                        }
                    }
                    else if (item1["Strokes"] != null)
                    {
                        // The Key ties preview strokes to a page through its Tag, so a later
                        // preview with the same key updates that page and does not add another.
                        string key = item1["Key"].ToString();
                        pagenode = null;

                        bool match = false;

                        foreach (var item in TeachingCommand.TeachingPages)
                        {
                            if (item.Tag != null && item.Tag.ToString() == key)
                            {
                                pagenode = item;
                                match = true;
                                //相当于更新
                                for (int j = 0; j < pagenode.cacheLayer.Strokes.Count; j++)
                                {
                                    Stroke stroke = pagenode.cacheLayer.Strokes[j];
                                    // Ink whose integer-truncated width and height are both 3 is
                                    // taken to be earlier preview ink. Preview strokes are added
                                    // below with a 3 by 3 size, so the next update replaces them.
                                    if ((int)stroke.DrawingAttributes.Width == 3 && (int)stroke.DrawingAttributes.Height == 3)
                                    {
                                        pagenode.cacheLayer.Strokes.Remove(stroke);
                                        // Stepping the index back after a removal makes the next
                                        // stroke, which moved into this slot, get checked too.
                                        j--;
                                    }
                                }
                                // Only the first page with a matching tag is updated.
                                break;
                            }
                        }
                        if (pagenode == null)
                        {

                            // Once the blank page has taken a key its Tag is no longer null, so
                            // every later new key in this or another preview makes a new page.
                            if (m_bMatch && TeachingToolCommand.GetInstance().curPageNode.Tag == null)
                            {
                                pagenode = TeachingToolCommand.GetInstance().curPageNode;


                                pagenode.Tag = key;
                                // When this runs from recv it is already on the UI thread, so
                                // Invoke runs the callback at once.
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    if (DrawView_CommonLib.CommonVariable.s_HLdoubleboard)
                                        TeachingCommand.fullScreenWin.Linedouble.Visibility = Visibility.Visible;
                                });

                            }
                            else //默认画笔
                                pagenode = PageToolCommand.GetInstance().AddPageNode(TeachingCommand.curPageIndex, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#333333")), key);

                        }
                        // Each stroke needs a colour string that ColorConverter can read and a
                        // Points array of X and Y values.
                        JArray strokeItemArray = JArray.Parse(item1["Strokes"].ToString());
                        foreach (JObject item in strokeItemArray)
                        {
                            StylusPointCollection stylusPoints = new StylusPointCollection();
                            string sColor = item["Color"].ToString();
                            // Preview ink is always 3 by 3, which is how the update step above
                            // recognizes earlier preview strokes and removes them.
                            DrawingAttributes dra = new DrawingAttributes()
                            {
                                Color = (Color)ColorConverter.ConvertFromString(sColor),
                                Width = 3,
                                Height = 3
                            };
                            JArray spArray = JArray.Parse(item["Points"].ToString());
                            foreach (JObject item2 in spArray)
                            {
                                // The coordinates are parsed from text with double.Parse under the
                                // current culture.
                                double x = double.Parse(item2["X"].ToString());
                                double y = double.Parse(item2["Y"].ToString());
                                StylusPoint point = new StylusPoint(x, y);
                                stylusPoints.Add(point);
                            }
                            Stroke t = new Stroke(stylusPoints, dra);

                            // Strokes go onto the page's cache layer, the same layer that is
                            // cleared of earlier preview ink on the next update.
                            pagenode.cacheLayer.Strokes.Add(t);
                        }
                    }
                }
                // Only the page from the last Strokes element becomes current; the thumbnails are
                // then rebuilt so the new or updated pages show up.
                if (pagenode != null)
                {
                    //将当前笔迹定位到预览界面的笔迹笔迹
                    TeachingCommand.curPageIndex = pagenode.pageIndex;
                    //更新画布缩略图
                    PageToolCommand.GetInstance().PageThumbManager();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user in a message box and are not passed back to recv.
                MessageBox.Show(ex.Message);
            }


        }

    }
}

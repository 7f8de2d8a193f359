/*
 * Opens a presentation in a newly created PowerPoint automation instance, runs it as a manually
 * advanced speaker slide show, and mirrors its slides as pages in the app's page list. OpenPPTShow
 * must run first, because it fills presentation, slides, slide, Slideshowview and the show window
 * handle that the navigation, close and window-size methods read later. Navigation keeps slide and
 * IndexCount in step with the running show, with IndexCount holding the zero-based index of the
 * shown slide. Page thumbnails are then built one by one through the clipboard, and building stops
 * once TeachingCommand.IsPPTShow turns false. A failure during opening is logged, reported with a
 * resource text, and ends with the show closed.
 */
using SymeRo.DrawViewPage;
using SymeRo.LoginWin;
using SymeRo.RecoderAction;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// One shared instance per process, reached through GetInstance; the private constructor keeps
    /// other code from creating more.
    /// </summary>
    public class PowerPointCommand : TeachingCommand
    {
        static PowerPointCommand instance = null;
        static object _lock = new object();
        WaitLoading waitload;
        private PowerPointCommand()
        {
            IndexCount = 0;
            m_IsLast = false;
            ppt_IntPtr = IntPtr.Zero;
        }
        public static PowerPointCommand GetInstance()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both saw null from each creating one.
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new PowerPointCommand();
                }
            }
            return instance;
        }

        Microsoft.Office.Interop.PowerPoint.Application pptApplication;
        Presentation presentation;
        SlideShowWindows objSSWs;
        SlideShowTransition objSST;
        SlideShowSettings objSSS;
        SlideRange objSldRng;
        SlideShowView Slideshowview;
        private Microsoft.Office.Interop.PowerPoint.Slides slides;
        private Microsoft.Office.Interop.PowerPoint.Slide slide;
        int slidescount;
        int slideIndex;

        /// <summary>
        /// Zero-based index of the slide the show view reports after the last navigation; PPTPrev
        /// and PPTNext compare against it to tell whether a move changed the shown slide.
        /// </summary>
        int IndexCount = 0;

        /// <summary>
        /// True only while RefreshPreviewPageThumb is running its single retry, so a second failure
        /// returns instead of recursing.
        /// </summary>
        bool m_ThumbRetry = false;

        /// <summary>
        /// Set by PPTNext when the view has no readable slide after Next; it blocks further PPTNext
        /// calls until PPTPrev or PPTGoto clears it.
        /// </summary>
        bool m_IsLast = false;

        /// <summary>
        /// Handle of the show window taken from SlideShowWindow.HWND; it stays Zero until a show
        /// runs, so the window-size methods do nothing before that.
        /// </summary>
        IntPtr ppt_IntPtr = IntPtr.Zero;

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        public void OpenPPTShow(string FileName)
        {
            try
            {
                // The wait window is opened before the slow start-up and closed on the success
                // path and on both failure paths.
                waitload = new WaitLoading();
                waitload.Topmost = true;
                waitload.TextName.Text = System.Windows.Application.Current.FindResource("WaitIntoLivePage").ToString();
                waitload.Show();
                // If any POWERPNT process is running, the first one returned is ended before a new
                // instance is created.
                System.Diagnostics.Process[] powerpointProcesses = System.Diagnostics.Process.GetProcessesByName("POWERPNT");
                if (powerpointProcesses.Length > 0)
                    powerpointProcesses[0].Kill();
                Type pptType = Type.GetTypeFromCLSID(new System.Guid("91493440-5A91-11CF-8700-00AA0060263B"));

                Microsoft.Office.Interop.PowerPoint.Application powerpoint = (Microsoft.Office.Interop.PowerPoint.Application)Activator.CreateInstance(pptType);
                // Presentations.Open takes the file name, then ReadOnly, Untitled and WithWindow,
                // so the file opens read-only, with its own title and no document window; the show
                // window comes from Run below.
                presentation = powerpoint.Presentations.Open(FileName, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
                slidescount = presentation.Slides.Count;
                objSldRng = presentation.Slides.Range(slidescount);
                objSSS = presentation.SlideShowSettings;
                // Manual advance means slides change only through the navigation calls in this
                // class; Run returns the show window whose HWND is stored next.
                objSSS.AdvanceMode = PpSlideShowAdvanceMode.ppSlideShowManualAdvance;
                objSSS.ShowType = PpSlideShowType.ppShowTypeSpeaker;
                SlideShowWindow newShow = objSSS.Run();

                ppt_IntPtr = new IntPtr(newShow.HWND);
                m_IsLast = false;
                try
                {
                    // The running instance is fetched again by its ProgID; if this fails, the
                    // method closes the show and returns before any pages are built.
                    pptApplication = Marshal.GetActiveObject("PowerPoint.Application") as Microsoft.Office.Interop.PowerPoint.Application;
                    Slideshowview = presentation.SlideShowWindow.View;
                }
                catch (Exception ex)
                {
                    waitload.Close();
                    DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
                    // A message that mentions CLSID shows the not-installed text, and any other
                    // message shows the failed-to-start text; both come from application
                    // resources.
                    if(ex.Message.Contains("CLSID"))
                        MessageBox.Show(System.Windows.Application.Current.FindResource("UnInstallPPt").ToString());
                    else
                        MessageBox.Show(System.Windows.Application.Current.FindResource("UnStartPPt").ToString());
                    TeachingCommand.IsPPTShow = false;
                    PPTClose();
                    return;
                }


                if (pptApplication != null)
                {
                    slides = presentation.Slides;
                    slidescount = slides.Count;
                    try
                    {
                        // If reading the active window's selected slide throws, the current slide
                        // is taken from the first show window's view instead, since
                        // SlideShowWindows is one-based.
                        slide = slides[pptApplication.ActiveWindow.Selection.SlideRange.SlideNumber];
                    }
                    catch
                    {
                        slide = pptApplication.SlideShowWindows[1].View.Slide;

                    }
                }
                // Old pages are removed, one white page at 0.01 opacity is added per slide without
                // refreshing, and the list is refreshed once at the end; page i stands for slide
                // i+1, so 12 slides give pages 0 to 11.
                PageToolCommand.GetInstance().RemovePage();

                for (int i = 0; i < slidescount; i++)
                {
                    PageNode node = PageToolCommand.GetInstance().AddPageNoRefresh(i, new SolidColorBrush(Colors.White) { Opacity = 0.01 });
                }
                PageToolCommand.GetInstance().PPTRefresh();
                HistoryActionManager.GetInstance().HistoryNodeFullClear();
                TeachingToolCommand.GetInstance().ShowClosePPTBtn(true);

                SetForegroundWindow(ppt_IntPtr);

                waitload.Close();

                // Marking the presentation as saved lets the later Close end it without a save
                // prompt.
                presentation.Saved = MsoTriState.msoCTrue;
                // The clipboard calls in RefreshPreviewPageThumb run on the UI dispatcher; the
                // loop stops early if IsPPTShow is cleared while thumbnails are being built.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => {
                    for (int i = 0; i < slidescount; i++)
                    {
                        if(!TeachingCommand.IsPPTShow)
                            return;
                        this.RefreshPreviewPageThumb(i);
                    }
                }));
            }
            catch (Exception ex)
            {
                waitload.Close();
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message);
                if (ex.Message.Contains("CLSID"))
                    MessageBox.Show(System.Windows.Application.Current.FindResource("UnInstallPPt").ToString());
                else
                    MessageBox.Show(System.Windows.Application.Current.FindResource("UnStartPPt").ToString());
                TeachingCommand.IsPPTShow = false;
                PPTClose();
            }
        }

        /// <summary>
        /// Gets a slide image by copying the slide to the clipboard and reading it back as a
        /// bitmap. i is zero-based, while Slides is one-based. On an exception it calls itself
        /// once more for the same slide.
        /// </summary>
        public void RefreshPreviewPageThumb(int i)
        {
            try {
                if(!TeachingCommand.IsPPTShow)
                    return;
                slides[i + 1].Copy();

                // If the clipboard holds no bitmap, the page keeps its old thumbnail and no retry
                // happens.
                bool pastefine = Clipboard.ContainsData(DataFormats.Bitmap);
                if (pastefine)
                {
                    // IsPPTShow is tested again after the copy, so a show closed in the meantime
                    // leaves the page untouched.
                    if(!TeachingCommand.IsPPTShow)
                        return;
                    var cb = Clipboard.GetImage();
                    TeachingCommand.TeachingPages[i].UpdatePreviewPageThumb(TeachingCommand.TeachingPages[i], cb);
                }
            }
            catch(Exception)
            {
                if (m_ThumbRetry)
                    return;
                m_ThumbRetry = true;
                try
                {
                    this.RefreshPreviewPageThumb(i);
                }
                finally
                {
                    // Resetting the flag in finally gives the next call, usually the next slide,
                    // its own single retry.
                    m_ThumbRetry = false;
                }
            }
            
        }
        /// <summary>
        /// Waits one second, then reads the running application and the show view again; any
        /// exception is ignored and leaves the earlier values in place.
        /// </summary>
        public void GetPPTObject()
        {
            try {
                Thread.Sleep(1000);
                pptApplication = Marshal.GetActiveObject("PowerPoint.Application") as Microsoft.Office.Interop.PowerPoint.Application;
                Slideshowview = presentation.SlideShowWindow.View;
            }
            catch( Exception ex)
            {

            }
           
        }

        public Boolean PPTPrev()
        {
            // Going back always clears the end flag, so PPTNext works again afterwards.
            if (m_IsLast)
                m_IsLast = false;
            
            bool first = false;
            try
            {
                    // SlideIndex is one-based, so on slide 1 the target is 0, nothing moves and
                    // the method returns false.
                    slideIndex = slide.SlideIndex - 1;
                    if (slideIndex >= 1)
                    {
                        // If selecting the slide throws, the show view itself steps back and slide
                        // is read from the view.
                        try
                        {
                            slide = slides[slideIndex];
                            slides[slideIndex].Select();
                        }
                        catch
                        {
                            pptApplication.SlideShowWindows[1].View.Previous();
                            slide = pptApplication.SlideShowWindows[1].View.Slide;
                        }
                        // Returns true only when the view still reports the slide IndexCount
                        // already held, meaning the shown slide did not change; for example, if
                        // IndexCount is 2 and the view is still on slide 3, the result is true.
                        if (IndexCount == Slideshowview.Slide.SlideIndex - 1)
                            first = true;
                        IndexCount = Slideshowview.Slide.SlideIndex - 1;
                    }
            }
            catch (Exception ex)
            {
            }
            return first;
        }

        public bool PPTNext()
        {
            if (m_IsLast)
                return false;

            bool first = false;
            try
            {
                    // On the last of n slides the target is n+1, which still passes the bound;
                    // slides[n+1] then throws and the catch calls View.Next on the show.
                    slideIndex = slide.SlideIndex + 1;
                    if (slideIndex <= slidescount + 1)
                    {
                        try
                        {
                            slide = slides[slideIndex];
                            slides[slideIndex].Select();
                        }
                        catch
                        {
                            pptApplication.SlideShowWindows[1].View.Next();
                            try
                            {
                                slide = pptApplication.SlideShowWindows[1].View.Slide;
                            }
                            catch (Exception ex)
                            {
                                // Reading the view's slide after Next threw, so the show is
                                // treated as past its end and later PPTNext calls return false.
                                m_IsLast = true;
                            }
                        }
                        if (IndexCount == Slideshowview.Slide.SlideIndex - 1)
                            first = true;
                        IndexCount = Slideshowview.Slide.SlideIndex - 1;
                    }
            }
            catch (Exception ex)
            {
            }
            return first;
        }
        public void PPTGoto(int index)
        {
            // Converts the zero-based page index to a one-based slide number, so page 0 becomes
            // slide 1; out-of-range values skip navigation but still clear m_IsLast.
            index++;
            if (index > 0 && index <= slidescount)
            {
                try
                {
                    slide = slides[index];
                    slides[index].Select();
                }
                catch
                {
                    // The second GotoSlide argument resets the slide, so its animations start
                    // again from the beginning.
                    pptApplication.SlideShowWindows[1].View.GotoSlide(index, MsoTriState.msoTrue);
                    slide = pptApplication.SlideShowWindows[1].View.Slide;
                }
                IndexCount = Slideshowview.Slide.SlideIndex - 1;
            }
            m_IsLast = false;
        }

        public void PPTClose()
        {
            // Any exception is swallowed, including the one raised when the fields were never set
            // because opening failed early.
            try
            {
                presentation.Close();
                pptApplication.Quit();
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Brings the show window to the front and sends it a system message; nothing happens
        /// before a show has set the handle.
        /// </summary>
        public void PPTMaxSize()
        {
            if (ppt_IntPtr != IntPtr.Zero)
            {
                SetForegroundWindow(ppt_IntPtr);
                SendMessage(ppt_IntPtr, 274, 61488, 0);
            }
        }
        /// <summary>
        /// Same as PPTMaxSize but with a different message parameter; nothing happens while the
        /// handle is Zero.
        /// </summary>
        public void PPTMinSize()
        {
            if (ppt_IntPtr != IntPtr.Zero)
            {
                SetForegroundWindow(ppt_IntPtr);
                SendMessage(ppt_IntPtr, 274, 61472, 0);
            }
        }
        /// <summary>
        /// These overrides are empty, so calls through the base-class command methods have no
        /// effect on this class.
        /// </summary>
        public override void InitContrlInfo<T>(T para)
        {

        }

        public override void ExcuteCommand(EnumTeachingCommand cmd)
        {
        }

        public override void ExcuteCommand<T>(T para)
        {
        }

    }

}

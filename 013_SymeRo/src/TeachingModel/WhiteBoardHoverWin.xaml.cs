/*
 * Places a small window near the bottom left of the primary screen and lets Page Down and Page Up
 * in it step through a running PowerPoint slide show. The PowerPoint application is fetched over
 * COM on each key press. Each step first tries to select the neighbouring slide in the editing
 * window and then moves the show, and any failure is swallowed. SetPointerColor packs an RGB
 * triple into one int.
 */
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Interaction logic for WhiteBoardHoverWin.xaml
    /// </summary>
    public partial class WhiteBoardHoverWin : Window
    {
        /// <summary>
        /// Reassigned on every key press, so it always refers to the instance found most recently.
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Application pptApplication;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WhiteBoardHoverWin()
        {
            InitializeComponent();
            double screenHeight = SystemParameters.PrimaryScreenHeight;
            // For example, a screen height of 1080 and a Height of 200 give Top = 1080 - 104 - 200
            // = 776, which leaves 104 pixels below the window.
            Top = screenHeight - 104d - this.Height;
            Left = 72d;
            this.KeyDown += new KeyEventHandler(WhiteBoardHoverWin_KeyDown);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WhiteBoardHoverWin_KeyDown(object sender, KeyEventArgs e)
        {
            // Key.Next is Page Down and Key.Prior is Page Up.
            if (e.Key == Key.Next)
            {
                try
                {
                    // If no matching object is running this throws, and the outer catch absorbs
                    // it, so the key is ignored.
                    pptApplication = Marshal.GetActiveObject("") as Microsoft.Office.Interop.PowerPoint.Application;
                    Presentation presentation = pptApplication.ActivePresentation;
                    Slides slides = presentation.Slides;
                    try
                    {
                        // Selects the next slide in the editing view. If nothing is selected or
                        // this is the last slide, the call throws and the inner catch still
                        // advances the show. SlideShowWindows is 1-based, so [1] is the first show
                        // window.
                        slides[pptApplication.ActiveWindow.Selection.SlideRange.SlideNumber + 1].Select();
                        pptApplication.SlideShowWindows[1].View.Next();
                    }
                    catch
                    {
                        pptApplication.SlideShowWindows[1].View.Next();
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (e.Key == Key.Prior)
            {
                try
                {
                    pptApplication = Marshal.GetActiveObject("") as Microsoft.Office.Interop.PowerPoint.Application;
                    Presentation presentation = pptApplication.ActivePresentation;
                    Slides slides = presentation.Slides;
                    try
                    {
                        // Mirrors the forward case: on slide 1 the index 0 throws, and only the
                        // show steps back.
                        slides[pptApplication.ActiveWindow.Selection.SlideRange.SlideNumber - 1].Select();
                        pptApplication.SlideShowWindows[1].View.Previous();
                    }
                    catch
                    {
                        pptApplication.SlideShowWindows[1].View.Previous();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int SetPointerColor(int red, int green, int blue)
        {
            // Red takes bits 16 to 23, green bits 8 to 15 and blue bits 0 to 7. For example, (255,
            // 128, 0) gives 16711680 + 32768 + 0 = 16744448, which is 0xFF8000.
            return (red << 16) + (green << 8) + blue;
        }
    }
}

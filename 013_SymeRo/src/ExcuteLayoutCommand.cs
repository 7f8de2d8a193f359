/*
 * Shows and hides the left page-manager panel and the right attribute panel, then resizes the
 * current page to fit the space left over. Clicks inside the assigned layout control reach
 * LayoutHandler, which hands the command name to ExcuteCommand. That method toggles a panel,
 * resets the status slider and calls AdjustPageRatio. AdjustPageRatio picks the width reserved for
 * the side panels and passes it to PageSizeChanged, which fits the page to its aspect ratio.
 */
using SymeRo.CustomControl;
using SymeRo.CustomCommand;
using SymeRo.DrawViewPage;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace SymeRo
{
    public class ExcuteLayoutCommand : DrawViewCommand
    {
        #region constructor
        private ExcuteLayoutCommand(MainWindow window = null)
        {
            // Both panels count as shown at start, so the first left or right command collapses
            // its panel.
            m_leftShow = true;
            m_rightShow = true;

            mainWindow = window;
        }

        #endregion

        #region variable

        private static ExcuteLayoutCommand instance;

        private static object _lock = new object();

        private bool m_leftShow;
        private bool m_rightShow;
        private Cus_LayoutFun _layoutFun;

        #endregion

        #region getter and setter
        /// <summary>
        /// Built once under double-checked locking; the window is used only by the call that
        /// creates the instance, and later arguments are ignored.
        /// </summary>
        public static ExcuteLayoutCommand GetInstance(MainWindow window = null)
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                        instance = new ExcuteLayoutCommand(window);
                }
            }

            return instance;
        }

        public Cus_LayoutFun layoutFun
        {
            get
            {
                return _layoutFun;
            }
            set
            {
                _layoutFun = value;
                // Attaching at the control catches clicks that bubble up from any button inside
                // it; assigning a new control leaves the handlers on earlier ones in place.
                _layoutFun.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(LayoutHandler));
            }
        }
        #endregion

        #region public function


        private void LayoutHandler(object sender, RoutedEventArgs e)
        {
            var cmdName = GetCmdString(e);

            ExcuteCommand(cmdName);

            e.Handled = true;
        }

        /// <summary>
        /// Width reserved beside the page: 448 when both panels show (248 + 200), 248 when exactly
        /// one shows, and 48 when neither does; either single panel reserves the same 248.
        /// </summary>
        private void AdjustPageRatio(bool lflag, bool rflag)
        {
            if (lflag && rflag)
            {
                PageSizeChanged(248d + 200);
            }
            else if (lflag || rflag)
            {
                PageSizeChanged(248d);
            }
            else
            {
                PageSizeChanged(48d);
            }
        }
        private void PageSizeChanged(double value)
        {
            var pageNode = PageManager.GetInstance().curPageNode;

            pageNode.changeWidth = value;

            double actualWidth;
            double actualHeight;
            // The page is fitted into the area width minus the reserved width and the area height
            // minus 176, keeping its ratio, and whichever limit binds first sets the size. For
            // 16:9 in a 1920 by 1080 area with both panels shown: 1920 - 448 = 1472 wide gives
            // 1472 / 16 * 9 = 828 high, which is under 904, so the page is 1472 by 828.
            switch (pageNode.pageRation)
            {
                case EnumPageRatio.Ration_169:
                    if ((DrawView_CommonLib.CommonVariable.s_areaWidth - pageNode.changeWidth) / 16.0d * 9.0d >= DrawView_CommonLib.CommonVariable.s_areaHeight - 176)
                    {
                        actualWidth = (DrawView_CommonLib.CommonVariable.s_areaHeight - 176) / 9.0d * 16.0d;
                    }
                    else
                    {
                        actualWidth = DrawView_CommonLib.CommonVariable.s_areaWidth - pageNode.changeWidth;
                    }
                    // Same test as above, so width and height always come from the same branch;
                    // when height binds at, say, 544, the width becomes 544 / 9 * 16 ≈ 967.
                    if ((DrawView_CommonLib.CommonVariable.s_areaWidth - pageNode.changeWidth) / 16.0d * 9.0d >= DrawView_CommonLib.CommonVariable.s_areaHeight - 176)
                    {
                        actualHeight = DrawView_CommonLib.CommonVariable.s_areaHeight - 176;
                    }
                    else
                    {
                        actualHeight = (DrawView_CommonLib.CommonVariable.s_areaWidth - pageNode.changeWidth) / 16.0d * 9.0d;
                    }
                    pageNode.SetPageSize(actualWidth, actualHeight);
                    break;
                case EnumPageRatio.Ratio_43:
                    if ((DrawView_CommonLib.CommonVariable.s_areaWidth - pageNode.changeWidth) / 4.0d * 3.0d >= DrawView_CommonLib.CommonVariable.s_areaHeight - 176)
                    {
                        actualWidth = (DrawView_CommonLib.CommonVariable.s_areaHeight - 176) / 3.0d * 4.0d;
                    }
                    else
                    {
                        actualWidth = DrawView_CommonLib.CommonVariable.s_areaWidth - pageNode.changeWidth;
                    }
                    if ((DrawView_CommonLib.CommonVariable.s_areaWidth - pageNode.changeWidth) / 4.0d * 3.0d >= DrawView_CommonLib.CommonVariable.s_areaHeight - 176)
                    {
                        actualHeight = DrawView_CommonLib.CommonVariable.s_areaHeight - 176;
                    }
                    else
                    {
                        actualHeight = (DrawView_CommonLib.CommonVariable.s_areaWidth - pageNode.changeWidth) / 4.0d * 3.0d;
                    }
                    pageNode.SetPageSize(actualWidth, actualHeight);
                    break;
                // Other ratios store changeWidth but leave the page size as it was.
                default:
                    break;
            }

        }

        public override void ExcuteCommand<T>(T para)
        {
            EnumLayoutCmdType type = StringToEnum<EnumLayoutCmdType>(para.ToString());
            switch (type)
            {
                case EnumLayoutCmdType.LeftStopCommand:
                    // Each toggle acts on the old flag value and flips the flag afterwards, so a
                    // hidden panel is shown and a shown one is collapsed.
                    if (false == m_leftShow)
                    {
                        mainWindow.gridPageMana.Visibility = Visibility.Visible;
                        PageManager.GetInstance().UpdatePageThumb();
                    }
                    else
                    {
                        mainWindow.gridPageMana.Visibility = Visibility.Collapsed;
                    }
                    m_leftShow = !m_leftShow;
                    break;
                case EnumLayoutCmdType.RightStopCommand:
                    if (false == m_rightShow)
                    {
                        mainWindow.gridAttribuate.Visibility = Visibility.Visible;
                        // When reopened, the attribute panel is refilled from the element that is
                        // already selected, if there is one.
                        if (ExcuteAttribuateCommand.GetInstance().m_selectedElement != null)
                            ExcuteAttribuateCommand.GetInstance().SelectedElement(ExcuteAttribuateCommand.GetInstance().m_selectedElement);
                    }
                    else
                    {
                        mainWindow.gridAttribuate.Visibility = Visibility.Collapsed;
                    }
                    m_rightShow = !m_rightShow;
                    break;
                case EnumLayoutCmdType.ArrangeCommand:
                    break;
                default:
                    break;
            }

            (mainWindow.gridStatus.Children[0] as Cus_PageStatus).slider.SetValue(RangeBase.ValueProperty, 100.0);
            // Runs after the flags have flipped, so the page is sized for the new panel layout;
            // ArrangeCommand and unknown values also reach here and resize with the flags
            // unchanged, right after the status slider is set back to 100.
            AdjustPageRatio(m_leftShow, m_rightShow);
        }
        #endregion
    }
}

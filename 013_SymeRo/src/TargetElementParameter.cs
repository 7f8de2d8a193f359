/*
 * This class carries a position (x, y), a size (width, height), an element and its parent as a
 * single argument. It only holds these values and does no validation.
 */
using System.Windows;
using System.Windows.Controls;
using DrawView_CommonLib;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.IO;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using DrawView_UIResource;
using LRSS;
using Path = System.Windows.Shapes.Path;

namespace SymeRo
{
    #region 调节大小时参数传递帮助类

    public class TargetElementParameter
    {
        public double x { get; set; }
        public double y { get; set; }
        public double width { get; set; }
        public double height { get; set; }
        public FrameworkElement parent { get; set; }
        public FrameworkElement target { get; set; }
    }

    #endregion 调节大小时参数传递帮助类
}

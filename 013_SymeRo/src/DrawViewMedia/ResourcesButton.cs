/*
 * Defines a button that stands for one file or folder. Its label is looked up in the application
 * resources under "ToolStrip_" plus the entry name, with the bare name as the fallback. The name
 * is also stored in Tag, and the isState flag picks between two control templates.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.IO;

namespace SymeRo.DrawViewMedia
{
    public class ResourcesButton : Button
    {     /// <summary>
        /// 文件信息
        /// </summary>
        public FileSystemInfo fileinfo { get; set; }
        /// <summary>
        /// 选中索引
        /// </summary>
        public int SelectIndex { get; set; }

        /// <summary>
        /// Leaves fileinfo, content and template unset.
        /// </summary>
        public ResourcesButton()
        {

        }

        public ResourcesButton(FileSystemInfo info, bool isState = false)
        {
            this.BorderThickness = new Thickness(0);
            this.fileinfo = info;
            string str = string.Empty;
            // For an entry named Images the key is "ToolStrip_Images"; if the lookup throws, for
            // example because the key is missing, the label is just "Images".
            try
            {
                str = Application.Current.FindResource("ToolStrip_" + info.Name).ToString();
            }
            catch
            {
                str = info.Name;
            }
            this.Content = str;
            this.Tag = info.Name;
            // false selects BtnStyle1 and true selects BtnStyle2; either key must be reachable or
            // FindResource throws.
            if (!isState)
            {
                this.Template = (ControlTemplate)this.FindResource("BtnStyle1");

            }
            else
            {
                this.Template = (ControlTemplate)this.FindResource("BtnStyle2");
            }
            this.VerticalAlignment = VerticalAlignment.Center;
            this.HorizontalAlignment = HorizontalAlignment.Center;
        }

    }

}

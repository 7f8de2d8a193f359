/*
 * Builds a row of image buttons from an XML file in the temporary folder when the control is
 * created, and handles the control's fixed buttons. The shape button hides this control and opens
 * the Popshape popup. The close button reverses that. The local button asks the MediaManager
 * singleton to open media for insertion. Clicks on the generated buttons and on the text box
 * button are only marked handled. If the XML file does not exist, no buttons are generated.
 */
using System.Xml;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SymeRo.DrawViewMedia;
using DrawView_UIResource;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 插入类型
    /// </summary>
    public partial class InsertType : UserControl
    {

        public InsertType()
        {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialize()
        {
            // The file is looked up fresh on every construction, so changes to it show up in new
            // instances.
            string filepath = DrawView_CommonLib.CommonVariable.s_TempFilePath + @"\InterAxObject.xml";

            if (File.Exists(filepath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filepath);

                XmlNode groupNodes = doc.SelectSingleNode(@"IBoard/GraphicGroups");
                var nodes = groupNodes.ChildNodes;
                // Only the third child of GraphicGroups is read, so the file must keep that child
                // order; each element under it becomes one button.
                var sNode = nodes[2];
                foreach (XmlNode node in sNode)
                {
                    var nodename = ((XmlElement)node).GetAttribute("Name");
                    string basepath = "Resources/Graphic/";
                    var resname = basepath + nodename;

                    // The resource key is built from the Name attribute, so Name "X" needs a
                    // resource "Resources/Graphic/X_Normal". FindResource throws when the key is
                    // missing. The same image is used for the normal, pressed and hover states.
                    ImageButton imgbtn = new ImageButton
                    {
                        Tag = nodename,
                        Name = nodename,
                        Width = 64,
                        Height = 64,
                        Template = (ControlTemplate)FindResource("ImageButtonTemplate_Item1"),
                        normalSource = (ImageSource)FindResource(resname + "_Normal"),
                        pressedSource = (ImageSource)FindResource(resname + "_Normal"),
                        overSource = (ImageSource)FindResource(resname + "_Normal"),
                        strResource = "Resources/Graphic/" + nodename
                    };
                    imgbtn.Click += ImgBtn_Click;
                    wrapBaseShap.Children.Add(imgbtn);
                }
            }
        }


        #region 事件
        private void ImgBtn_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
        }

        private void shapeBtn_Click(object sender, RoutedEventArgs e)
        {
            // The control hides itself while the popup is shown; BtnClose_Click makes it visible
            // again.
            this.Visibility = Visibility.Hidden;
            Popshape.IsOpen = true;
            e.Handled = true;
        }

        private void textboxBtn_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
        }

        private void localBtn_Click(object sender, RoutedEventArgs e)
        {
            MediaManager.GetInstance().OpenMedia(EnumOpenStyle.TeachingInsertMedia, EnumMediaReplaceType.None);
            e.Handled = true;
        }

        public void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Resets the popup offset and restores this control's height to 112 before showing it
            // again. It is public, so code outside this class can also dismiss the popup.
            Popshape.HorizontalOffset = 0;
            Popshape.IsOpen = false;
            Height = 112;
            this.Visibility = Visibility.Visible;
            e.Handled = true;
        }
        #endregion
    }
}

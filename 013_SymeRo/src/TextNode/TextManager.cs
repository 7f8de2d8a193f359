/*
 * Manages text boxes on drawing pages through one shared instance. It draws free text boxes from
 * pointer down, move and up events, builds proportional title and body placeholders for page
 * templates, applies formatting commands to a chosen text box, and captures a selection's
 * formatting for a format brush. The symbol library is read from an XML file once, when the
 * instance is created, and is later handed to symbol formatting. Template 5 also adds an image
 * placeholder whose buttons open a media picker, and AddImageText later swaps that placeholder for
 * the chosen image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using SymeRo.CustomControl;
using SymeRo.DrawViewShape;

namespace SymeRo.TextNode
{
    public class TextManager
    {
        /// <summary>
        /// The single shared instance, created lazily by GetInstance and guarded by _lock.
        /// </summary>
        private static TextManager instance = null;
        private static object _lock = new object();

        /// <summary>
        /// The text box most recently created. The three pointer states of InsertHorizontalText
        /// share it, and each template builder reassigns it before positioning the new node, so it
        /// always refers to the last node added.
        /// </summary>
        private TextBoxNode m_tbNode = null; 
        /// <summary>
        /// Pointer position at the Down event. Move compares against it to decide the size and
        /// which edge follows the pointer.
        /// </summary>
        private Point m_startPoint;
        /// <summary>
        /// Set once a drag passes the size threshold during Move. Up reads it to choose between a
        /// default-sized box and the dragged size, then clears it for the next insertion.
        /// </summary>
        private bool m_move = false;
        private List<TextSymbol> m_TextSymbolList = null;

        /// <summary>
        /// Default font size for new free text boxes. It starts at 18, and a FontSize change in
        /// ChangeTextAttribuate overwrites it, so later boxes use the last size applied.
        /// </summary>
        private double _fontSize = 18;
        private Brush _foreground;
        private System.Windows.Media.FontFamily _fontFamily = new FontFamily("微软雅黑");
        private TextParameter _textBrushType;
        /// <summary>
        /// Set by SetBrushFormat once a format has been captured into textBrushType.
        /// </summary>
        private bool _textFlag = false;
        /// <summary>
        /// The image placeholder added by template 5. InsertTextTemplate removes it and
        /// AddImageText replaces it with an image.
        /// </summary>
        private ImageTextNode _imageTextNode;

        #region 单实例
        /// <summary>
        /// Loads the symbol list during construction, so the XML file is read only once for the
        /// life of the process.
        /// </summary>
        private TextManager()
        {
            m_tbNode = null;
            m_move = false;
            m_TextSymbolList = null;
            ReadAllTextSymbol();
        }
        /// <summary>
        /// 单实例模式 
        /// </summary> 
        /// <returns></returns> 
        public static TextManager GetInstance()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops a second thread that waited on the lock from creating another
            // instance.
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new TextManager();
                    }
                }
            }
            return instance;
        }
        #endregion 

        #region 公开属性
        public double fontSize
        {
            set { this._fontSize = value; }
            get { return this._fontSize; }
        }

        public Brush foreground
        {
            set { this._foreground = value; }
            get { return this._foreground; }
        }
   
        public FontFamily fontFamily
        {
            set { this._fontFamily = value; }
            get { return _fontFamily; }
        }

        public TextParameter textBrushType
        {
            set { _textBrushType = value; }
            get { return _textBrushType; }
        }

        public bool textFlag
        {
            set { _textFlag = value; }
            get { return _textFlag; }
        }

        public ImageTextNode imageTextNode
        {
            get => _imageTextNode;
            set => _imageTextNode = value;
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Rebuilds m_TextSymbolList from TextModelLib.xml in the temp folder, adding one
        /// TextSymbol per symbol element found anywhere in the document. When the file is absent
        /// the list stays empty rather than null.
        /// </summary>
        private void ReadAllTextSymbol()
        {
            m_TextSymbolList = new List<TextSymbol>();
            string fileName = DrawView_CommonLib.CommonVariable.s_TempFilePath + "\\TextModelLib.xml";
            if (File.Exists(fileName))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(fileName);
                XmlNodeList symbolList = xmlDoc.GetElementsByTagName("symbol");
                foreach (XmlNode node in symbolList)
                {
                    string FullName = ((XmlElement)node).GetAttribute("FullName");
                    string Value = ((XmlElement)node).GetAttribute("Value");
                    // The IsFromResource attribute must hold text that Convert.ToBoolean accepts,
                    // such as True or False, or loading throws out of the constructor.
                    bool IsFromResource = Convert.ToBoolean(((XmlElement)node).GetAttribute("IsFromResource"));

                    m_TextSymbolList.Add(new TextSymbol(FullName,Value, IsFromResource));
                }
            }
        }
        /// <summary>
        /// Builds a free text box from the manager's current font family and size, with a
        /// transparent background and a 10 by 10 minimum so a tiny drag still leaves a visible box.
        /// </summary>
        private void CreateTextBoxNode()
        {
            m_tbNode = new TextBoxNode();
            m_tbNode.MinWidth = 10;
            m_tbNode.MinHeight = 10;
            m_tbNode.fontFamily = this.fontFamily;
            m_tbNode.fontSize = this.fontSize;
            m_tbNode.textType = EnumTextType.Text;
            m_tbNode.Background = new SolidColorBrush(Colors.Transparent);
        }

        /// <summary>
        /// Handles one pointer event of a drag that draws a text box. Down must come first because
        /// Move and Up use the node that Down creates.
        /// </summary>
        private void InsertHorizontalText(MousePressedData pressData)
        {
            switch (pressData.state)
            {
                case EnumState.Down:
                    // The node is added to the page's cache layer at the press point before any
                    // size is known. Its border stays visible while the user drags.
                    CreateTextBoxNode();
                    pressData.pageNode.cacheLayer.Children.Add(m_tbNode);
                    m_tbNode.textBorder.Visibility = Visibility.Visible;
                    InkCanvas.SetLeft(m_tbNode, pressData.point.X);
                    InkCanvas.SetTop(m_tbNode, pressData.point.Y);
                    m_startPoint = pressData.point;
                    m_tbNode.isDefault = false;
                    break;
                case EnumState.Move:
                    // A side is only resized once the drag runs more than twice the font size
                    // right of or below the start. With fontSize 18 that is 36 pixels, so a 30
                    // pixel drag keeps the minimum size.
                    if (pressData.point.X - m_startPoint.X > m_tbNode.fontSize * 2)
                    {
                        m_tbNode.Width = Math.Abs(pressData.point.X - m_startPoint.X);
                        m_move = true;
                    }
                    if (pressData.point.Y - m_startPoint.Y > m_tbNode.fontSize * 2)
                    {
                        m_tbNode.Height = Math.Abs(pressData.point.Y - m_startPoint.Y);
                        m_move = true;
                    }
                    // When the pointer is left of or above the start, the node's left or top edge
                    // is moved to the pointer instead.
                    if (pressData.point.X < m_startPoint.X)
                    {
                        InkCanvas.SetLeft(m_tbNode, pressData.point.X);
                    }
                    if (pressData.point.Y < m_startPoint.Y)
                    {
                        InkCanvas.SetTop(m_tbNode, pressData.point.Y);
                    }
                    break;
                case EnumState.Up:
                    // With no qualifying drag the box becomes a square one font size plus 10
                    // across, for example 28 by 28 at size 18. A dragged box is marked isDefault
                    // instead.
                    if(!m_move)
                    {
                        m_tbNode.Width = m_tbNode.fontSize + 10;
                        m_tbNode.Height = m_tbNode.fontSize + 10;
                    }
                    else
                        m_tbNode.isDefault = true;
                    m_move = false;
                    m_tbNode.textBorder.Visibility = Visibility.Hidden;
                    // Focus goes to the node and then to its rich text box, so typing starts right
                    // away. The node is then selected for the attribute panel and recorded as an
                    // added element.
                    m_tbNode.Focus();
                    m_tbNode.richTextBox.Focus();
                    ExcuteAttribuateCommand.GetInstance().SelectedElement(m_tbNode);
                    ExcuteMenuCommand.GetInstance().RecorderCollection(new List<FrameworkElement>() { m_tbNode },
                        RecoderAction.EnumElementActionType.Add);
                    break;
                default:
                    break;
            }
        }
        private void InsertVerticalText()
        {

        }
        /// <summary>
        /// Title-slide layout. Each size and position is the page width times n/644 or the page
        /// height times n/400. For a 1288 by 800 page the title is 936 by 328 at (178, 144), and
        /// the author box is 936 by 168 at (178, 488).
        /// </summary>
        private void InsertTemp1(DrawViewPage.PageNode page)
        {
            InitTextBoxNode(page, page.Width * 468 / 644, page.Height * 164 / 400, "Title");
            // The command is applied right after InitTextBoxNode, while m_tbNode still refers to
            // the title node.
            m_tbNode.CmdExecute(EditingCommands.AlignCenter, null);
            InkCanvas.SetLeft(m_tbNode, page.Width * 89 / 644);
            InkCanvas.SetTop(m_tbNode, page.Height * 72 / 400);

            InitTextBoxNode(page, page.Width * 468 / 644, page.Height * 84 / 400, "AuthorText");
            m_tbNode.CmdExecute(EditingCommands.AlignCenter, null);
            InkCanvas.SetLeft(m_tbNode, page.Width * 89 / 644);
            InkCanvas.SetTop(m_tbNode, page.Height * 244 / 400);
            // InitTextBoxNode already sets size 24 for the AuthorText template; this sets the
            // node's own fontSize again after it has been positioned.
            m_tbNode.fontSize = 24;
        }
        /// <summary>
        /// Title-only layout: one title box spanning 548/644 of the width near the top.
        /// </summary>
        private void InsertTemp2(DrawViewPage.PageNode page)
        {
            InitTextBoxNode(page, page.Width * 548 / 644, page.Height * 72 / 400, "Title");
            InkCanvas.SetLeft(m_tbNode, page.Width * 48 / 644);
            InkCanvas.SetTop(m_tbNode, page.Height * 28 / 400);
        }
        /// <summary>
        /// Title plus one full-width body box. The body has an empty template, so it gets no
        /// watermark and is top- and left-aligned.
        /// </summary>
        private void InsertTemp3(DrawViewPage.PageNode page)
        {
            InitTextBoxNode(page, page.Width * 548 / 644, page.Height * 72 / 400, "Title");
            InkCanvas.SetLeft(m_tbNode, page.Width * 48 / 644);
            InkCanvas.SetTop(m_tbNode, page.Height * 28 / 400);

            InitTextBoxNode(page, page.Width * 548 / 644, page.Height * 226 / 400,"");
            InkCanvas.SetLeft(m_tbNode, page.Width * 48 / 644);
            InkCanvas.SetTop(m_tbNode, page.Height * 116 / 400);
            m_tbNode.fontSize = 20;
        }
        /// <summary>
        /// Title plus two body columns, each 266/644 wide. They start at 48/644 and 330/644 of the
        /// width, leaving a 16/644 gap between them.
        /// </summary>
        private void InsertTemp4(DrawViewPage.PageNode page)
        {
            InitTextBoxNode(page, page.Width * 548 / 644, page.Height * 72 / 400, "Title");
            InkCanvas.SetLeft(m_tbNode, page.Width * 48 / 644);
            InkCanvas.SetTop(m_tbNode, page.Height * 28 / 400);

            InitTextBoxNode(page, page.Width * 266 / 644, page.Height * 256 / 400, "");
            InkCanvas.SetLeft(m_tbNode, page.Width * 48 / 644);
            InkCanvas.SetTop(m_tbNode, page.Height * 116 / 400);
            m_tbNode.fontSize = 20;

            InitTextBoxNode(page, page.Width * 266 / 644, page.Height * 256 / 400, "");
            InkCanvas.SetLeft(m_tbNode, page.Width * 330 / 644);
            InkCanvas.SetTop(m_tbNode, page.Height * 116 / 400);
            m_tbNode.fontSize = 20;
        }
        /// <summary>
        /// Narrow title and one left body column. The right column is filled by the image
        /// placeholder from AddImageTextBoxNode at the same 330/644 offset.
        /// </summary>
        private void InsertTemp5(DrawViewPage.PageNode page)
        {
            InitTextBoxNode(page, page.Width * 274 / 644, page.Height * 72 / 400, "Title");
            InkCanvas.SetLeft(m_tbNode, page.Width * 48 / 644);
            InkCanvas.SetTop(m_tbNode, page.Height * 28 / 400);

            InitTextBoxNode(page, page.Width * 266 / 644, page.Height * 256 / 400, "");
            InkCanvas.SetLeft(m_tbNode, page.Width * 48 / 644);
            InkCanvas.SetTop(m_tbNode, page.Height * 116 / 400);
            m_tbNode.fontSize = 20;

            AddImageTextBoxNode(page);
        }
        /// <summary>
        /// Opens the media picker in text-image mode. The click is marked handled so it does not
        /// reach the elements behind the button.
        /// </summary>
        private void BtnAddImg_Click(object sender, RoutedEventArgs e)
        {
            DrawViewMedia.MediaManager.GetInstance().OpenMedia(DrawViewMedia.EnumOpenStyle.TextImage, DrawViewMedia.EnumMediaReplaceType.Image);
            e.Handled = true;
        }
        /// <summary>
        /// Creates a template text box and adds it to the page's cache layer but does not position
        /// it. Callers must set Left and Top on m_tbNode immediately afterwards, before the next
        /// call replaces it.
        /// </summary>
        private void InitTextBoxNode(DrawViewPage.PageNode page,double width,double height,string template)
        {
            m_tbNode = new TextBoxNode();
            m_tbNode.Width = width;
            m_tbNode.Height = height;
            // FontSize is the control's own property and fontSize is the node's own field. Both
            // are set to 60, and both are set to 24 for AuthorText.
            m_tbNode.FontSize = 60;
            m_tbNode.Foreground = (SolidColorBrush)(new BrushConverter().ConvertFromString("#605E5C"));
            m_tbNode.textType = EnumTextType.Title;
            m_tbNode.VerticalAlignment = VerticalAlignment.Center;
            m_tbNode.fontSize = 60;
            // Marks the node as a template node with Title text type. ChangeTextTemplate looks for
            // that type when clearing untouched placeholders.
            m_tbNode.isModel = true;
            m_tbNode.Background = new SolidColorBrush(Colors.Transparent);
            m_tbNode.m_template = template;
            if (template == "AuthorText")
            {
                m_tbNode.FontSize = 24;
                m_tbNode.fontSize = 24;
            }
            m_tbNode.textBorder.Visibility = Visibility.Visible;
            // A non-empty template name is used as a resource key for the watermark text and
            // centres the text. An empty name yields a top-aligned, left-aligned body box with no
            // watermark.
            if (!string.IsNullOrEmpty(template))
            {
                m_tbNode.watermark = ((string)m_tbNode.FindResource(template));
                m_tbNode.richTextBox.Document.TextAlignment = TextAlignment.Center;
            }
            else
            {
                m_tbNode.VerticalAlignment = VerticalAlignment.Top;
                m_tbNode.richTextBox.Document.TextAlignment = TextAlignment.Left;
            }
                
            m_tbNode.grid.Background = new SolidColorBrush(Colors.Transparent);
            m_tbNode.textBorder.Fill = System.Windows.Media.Brushes.Transparent;
            page.cacheLayer.Children.Add(m_tbNode);
        }
        #endregion

        #region 公开方法
        /// <summary>
        /// Entry point for pointer-driven text insertion. Only the horizontal text command is
        /// handled, and every other command is ignored.
        /// </summary>
        public void InsertText(CustomCommand.EnumTextCmdType command, MousePressedData pressData)
        {
            switch (command)
            {
                case CustomCommand.EnumTextCmdType.HorizontalTextCommand:
                    InsertHorizontalText(pressData);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Adds the text boxes for a page template to the page. Templates 6 and 7, and any other
        /// value, add nothing.
        /// </summary>
        public void InsertTextTemplate(DrawViewPage.PageNode page,DrawViewPage.EnumPageTemplate template)
        {
            // When the page is marked as template 5, its image placeholder is taken off the cache
            // layer first, so switching layouts does not leave it behind.
            if (page.pageTemplate == DrawViewPage.EnumPageTemplate.Template5)
                page.cacheLayer.Children.Remove(imageTextNode);
            switch (template)
            {
                case DrawViewPage.EnumPageTemplate.Template1:
                    InsertTemp1(page);
                    break;
                case DrawViewPage.EnumPageTemplate.Template2:
                    InsertTemp2(page);
                    break;
                case DrawViewPage.EnumPageTemplate.Template3:
                    InsertTemp3(page);
                    break;
                case DrawViewPage.EnumPageTemplate.Template4:
                    InsertTemp4(page);
                    break;
                case DrawViewPage.EnumPageTemplate.Template5:
                    InsertTemp5(page);
                    break;
                case DrawViewPage.EnumPageTemplate.Template6:
                    break;
                case DrawViewPage.EnumPageTemplate.Template7:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Clears Title-type text boxes whose whole text equals the fixed placeholder string, then
        /// inserts the new template's boxes. Boxes holding any other text are kept.
        /// </summary>
        public void ChangeTextTemplate(DrawViewPage.PageNode page, DrawViewPage.EnumPageTemplate template)
        {
            UIElementCollection ui = page.cacheLayer.Children;
            
            for (int i = 0; i < ui.Count; i++)
            {
                // The test compares the runtime type name exactly, so objects of subclasses of
                // TextBoxNode are skipped.
                if(ui[i].GetType().Name == "TextBoxNode")
                {
                    
                    if ((ui[i] as TextBoxNode).textType == EnumTextType.Title)
                    {
                        (ui[i] as TextBoxNode).richTextBox.SelectAll();
                        // SelectAll leaves the whole text selected so it can be compared, and that
                        // selection is not restored afterwards.
                        if((ui[i] as TextBoxNode).richTextBox.Selection.Text == "单击或点击拖动以定义标题框")
                        {
                            ui.Remove(ui[i]);
                            // After a removal the next child shifts down into index i, so i is
                            // stepped back to recheck that slot.
                            i = i - 1;
                        }
                    }
                }
            }
            InsertTextTemplate(page, template);
        }
        /// <summary>
        /// Applies one formatting action to a text box. obj carries the action's value, such as a
        /// size, font name or colour, and is passed on unchanged except for Fonts and FontSize.
        /// </summary>
        public void ChangeTextAttribuate(TextBoxNode text,
            EnumTextAttribuateType type, object obj)
        {
            bool selectedAll = false;
            switch (type)
            {
                case EnumTextAttribuateType.QuickStyle:
                    // With nothing selected, the style is applied to the whole text. The selection
                    // is then collapsed to a caret at its end so nothing stays highlighted.
                    if (text.richTextBox.Selection.Text == String.Empty)
                    {
                        text.richTextBox.SelectAll();
                        selectedAll = true;
                    }
                    text.SetQuickStyle(obj);
                    if (selectedAll)
                        text.richTextBox.Selection.Select(text.richTextBox.Selection.End, text.richTextBox.Selection.End);
                    break;

                case EnumTextAttribuateType.Bold:
                    if (text.richTextBox.Selection.Text == string.Empty)
                    {
                        text.richTextBox.SelectAll();
                        selectedAll = true;
                    }
                    text.CmdExecute(EditingCommands.ToggleBold, null);
                    if(selectedAll)
                        text.richTextBox.Selection.Select(text.richTextBox.Selection.End, text.richTextBox.Selection.End);
                    break;
                case EnumTextAttribuateType.Itail:
                    if (text.richTextBox.Selection.Text == string.Empty)
                    {
                        text.richTextBox.SelectAll();
                        selectedAll = true;
                    }
                    text.CmdExecute(EditingCommands.ToggleItalic, null);
                    if (selectedAll)
                        text.richTextBox.Selection.Select(text.richTextBox.Selection.End, text.richTextBox.Selection.End);
                    break;
                case EnumTextAttribuateType.Underline:
                    if (text.richTextBox.Selection.Text == string.Empty)
                    {
                        text.richTextBox.SelectAll();
                        selectedAll = true;
                    }
                    // GetPropertyValue gives a TextDecorationCollection only when the selection is
                    // uniform. A mixed selection makes collection null, and the underline is left
                    // unchanged.
                    TextDecorationCollection collection
                        = text.richTextBox.Selection.GetPropertyValue(Inline.TextDecorationsProperty) as TextDecorationCollection;
                    if (collection != null)
                    {
                        // An empty collection means no decoration, so underline is added; any
                        // existing decoration is cleared entirely instead.
                        if (collection.Count == 0)
                        {
                            text.richTextBox.Selection.ApplyPropertyValue(Inline.TextDecorationsProperty, TextDecorations.Underline);
                        }
                        else
                        {
                            text.richTextBox.Selection.ApplyPropertyValue(Inline.TextDecorationsProperty, null);
                        }
                    }
                    if (selectedAll)
                        text.richTextBox.Selection.Select(text.richTextBox.Selection.End, text.richTextBox.Selection.End);
                    break;
                case EnumTextAttribuateType.ToggleNumberin:
                    text.CmdExecute(EditingCommands.ToggleNumbering, null);
                    break;
                case EnumTextAttribuateType.ToggleBullets:
                    text.CmdExecute(EditingCommands.ToggleBullets, null);
                    break;
                case EnumTextAttribuateType.AlignLeft:
                    text.richTextBox.Document.TextAlignment = TextAlignment.Left;
                    break;
                case EnumTextAttribuateType.AlignRight:
                    text.richTextBox.Document.TextAlignment = TextAlignment.Right;
                    break;
                case EnumTextAttribuateType.AlignCenter:
                    text.richTextBox.Document.TextAlignment = TextAlignment.Center;
                    break;
                case EnumTextAttribuateType.AlignJustify:
                    text.richTextBox.Document.TextAlignment = TextAlignment.Justify;
                    break;
                case EnumTextAttribuateType.DecreaseIndentation:
                    text.CmdExecute(EditingCommands.DecreaseIndentation, null);
                    break;
                case EnumTextAttribuateType.IncreaseIndentation:
                    text.CmdExecute(EditingCommands.IncreaseIndentation, null);
                    break;
                case EnumTextAttribuateType.Fonts:
                    text.SelectionFontFamily(obj.ToString());
                    break;
                case EnumTextAttribuateType.FontSize:
                    // Unlike the style toggles, an empty selection is not widened here, so the
                    // change is skipped.
                    if (text.richTextBox.Selection.IsEmpty)
                        return;
                    text.SelectionFontSize(obj);
                    // obj must convert to text that double.Parse accepts in the current culture.
                    // The parsed value becomes the default size for the next free text box.
                    double size = double.Parse(obj.ToString());
                    fontSize = size;
                    break;
                case EnumTextAttribuateType.FontWeight:
                    text.SelectionFontWeight(obj);
                    break;
                case EnumTextAttribuateType.FormatBrush:
                    SetBrushFormat(text);
                    break;
                case EnumTextAttribuateType.ClearFormat:
                    text.ClearFormat();
                    break;
                case EnumTextAttribuateType.Subscript:
                    text.Subscript();
                    break;
                case EnumTextAttribuateType.Superscript:
                    text.Superscript();
                    break;
                case EnumTextAttribuateType.Forground:
                    text.SelectionForground(obj);
                    break;
                case EnumTextAttribuateType.FontBackground:
                    text.SelectionBackground(obj);
                    break;
                case EnumTextAttribuateType.TopAlign:
                case EnumTextAttribuateType.MiddleAlign:
                case EnumTextAttribuateType.BottomAlign:
                    text.TextVeriticalAlignment(type);
                    break;
                case EnumTextAttribuateType.TextSymbol:
                    // The symbol list loaded at construction is passed along. It is empty when the
                    // XML file was missing.
                    text.SetTextSymbol(obj, this.m_TextSymbolList);
                    break;
                case EnumTextAttribuateType.LineSpacing:
                    text.SelectionLineSpace(obj);
                    break;
                case EnumTextAttribuateType.ShadowStyle:
                    text.SetTextShadowStyle(obj);
                    break;
                case EnumTextAttribuateType.ShadowColor:
                    text.ChangeTextShadowColor(obj);
                    break;
                case EnumTextAttribuateType.Opacity:
                    text.SetTextOpacity(obj);
                    break;
                case EnumTextAttribuateType.ShadowAngle:
                    text.SetShadowProperty(obj);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Captures the formatting of the selection's first run for a format brush, stores it in
        /// textBrushType with textFlag set, and switches every text box on the current page to the
        /// pen cursor. Any exception is written to the log instead of being thrown.
        /// </summary>
        public void SetBrushFormat(TextBoxNode text)
        {
            try
            {
                if (string.IsNullOrEmpty(text.richTextBox.Selection.Text))
                    return;
                // The original end is saved because the selection is narrowed temporarily and
                // restored from Start to this point at the end.
                TextPointer current = text.richTextBox.Selection.End;
                // The selection is narrowed to run from its start to the next context position,
                // which covers a single run. This way GetPropertyValue reads one formatting
                // instead of a mixed selection, which would not cast to the types below.
                text.richTextBox.Selection.Select(text.richTextBox.Selection.Start,
                    text.richTextBox.Selection.Start.GetNextContextPosition(LogicalDirection.Forward));
                textFlag = true;
                textBrushType = new TextParameter();
                textBrushType.background = (Brush)text.richTextBox.Selection.GetPropertyValue(TextElement.BackgroundProperty);
                textBrushType.foreground = (Brush)text.richTextBox.Selection.GetPropertyValue(TextElement.ForegroundProperty);
                textBrushType.fontFamily = (FontFamily)text.richTextBox.Selection.GetPropertyValue(TextElement.FontFamilyProperty);
                textBrushType.fontSize = (double)text.richTextBox.Selection.GetPropertyValue(TextElement.FontSizeProperty);
                textBrushType.fontStyle = (FontStyle)text.richTextBox.Selection.GetPropertyValue(TextElement.FontStyleProperty);
                textBrushType.fontWeight = (FontWeight)text.richTextBox.Selection.GetPropertyValue(TextElement.FontWeightProperty);
                textBrushType.textDecorations = (TextDecorationCollection)text.richTextBox.Selection.GetPropertyValue(Inline.TextDecorationsProperty);
                // The shadow effect is taken from the whole rich text box, not from the selection.
                textBrushType.effect = text.richTextBox.Effect;

                for (int i = 0; i < DrawViewPage.PageManager.GetInstance().curPageNode.cacheLayer.Children.Count; i++)
                {
                    var node = DrawViewPage.PageManager.GetInstance().curPageNode.cacheLayer.Children[i];
                    if (node is TextBoxNode)
                    {
                        // The cursor file pen.cur must sit in the application's base directory. If
                        // it cannot be loaded, the Cursor constructor throws and the catch below
                        // logs it.
                        string cursorPath = System.AppDomain.CurrentDomain.BaseDirectory + @"\pen.cur";
                        ((TextBoxNode)node).richTextBox.Cursor = new System.Windows.Input.Cursor(cursorPath);
                    }
                }

                text.richTextBox.Selection.Select(text.richTextBox.Selection.Start, current);
            }
            catch (Exception ex)
            {
                // Logs the inner exception's Source when there is one, otherwise the exception's
                // own message.
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.InnerException != null ? ex.InnerException.Source : ex.Message);
            }

        }
        /// <summary>
        /// Adds the template 5 image placeholder beside the left body column: 266/644 of the page
        /// width wide, 346/644... of the height tall, at (330/644, 28/400) of the page. For an 1288
        /// by 800 page that is 532 by 692 at (660, 56).
        /// </summary>
        public void AddImageTextBoxNode(DrawViewPage.PageNode page)
        {
            imageTextNode = new ImageTextNode();
            imageTextNode.Width = page.Width * 266 / 644;
            imageTextNode.Height = page.Height * 346 / 400;
            imageTextNode.FontSize = 30;
            imageTextNode.Foreground = new SolidColorBrush(Colors.Gray);
            imageTextNode.VerticalAlignment = VerticalAlignment.Top;
            imageTextNode.Name = "AddImgBtn";
            // Click and touch both open the same media picker, so the placeholder works with a
            // mouse and on a touch screen.
            imageTextNode.btnAddImage.Click += new RoutedEventHandler(BtnAddImg_Click);
            imageTextNode.btnAddImage.TouchDown += BtnAddImage_TouchDown;
            page.cacheLayer.Children.Add(imageTextNode);
            InkCanvas.SetLeft(imageTextNode, page.Width * 330 / 644);
            InkCanvas.SetTop(imageTextNode, page.Height * 28 / 400);
        }

        private void BtnAddImage_TouchDown(object sender, TouchEventArgs e)
        {
            DrawViewMedia.MediaManager.GetInstance().OpenMedia(DrawViewMedia.EnumOpenStyle.TextImage, DrawViewMedia.EnumMediaReplaceType.Image);
            e.Handled = true;
        }

        /// <summary>
        /// Replaces the image placeholder with an image node of the same size at the same Left and
        /// Top, then refreshes the page thumbnail. It works on the current page, so the placeholder
        /// must be on that page.
        /// </summary>
        public void AddImageText(string fileName)
        {
            DrawViewMedia.ImageNode imageNode = new DrawViewMedia.ImageNode(fileName, imageTextNode.Width, imageTextNode.Height,
                DrawViewMedia.EnumImageNodeType.DriverImageNode);
            InkCanvas.SetLeft(imageNode, InkCanvas.GetLeft(imageTextNode));
            InkCanvas.SetTop(imageNode, InkCanvas.GetTop(imageTextNode));
            // The image is added before the placeholder is removed, so the slot is never left
            // empty in between.
            DrawViewPage.PageManager.GetInstance().curPageNode.cacheLayer.Children.Add(imageNode);
            DrawViewPage.PageManager.GetInstance().curPageNode.cacheLayer.Children.Remove(imageTextNode);
            DrawViewPage.PageManager.GetInstance().UpdatePageThumb();
        }
        #endregion

    }
}

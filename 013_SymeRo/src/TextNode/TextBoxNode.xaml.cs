/*
 * Provides an editable rich-text element for a drawing page: a WPF RichTextBox framed by a dashed
 * border, with a watermark and a selection tool, positioned through InkCanvas or Canvas attached
 * properties. Every text change goes through RichTextBox_TextChanged, which either grows the
 * height to the measured content (when isDefault is true) or sets the width from a FormattedText
 * measurement built by GetFormattedText, GetRunsAndParagraphs and GetText; new sizes are passed to
 * SelectToolManager. Formatting methods act on the current selection, and several widen an empty
 * selection to the whole document first. List prefixes are plain Runs placed first in each
 * paragraph; they are found again by exact text when removed or continued on Enter. The transform
 * methods move and resize the node, choose attached properties by the parent's type name, and keep
 * _bound in step.
 */
using DrawView_CommonLib;
using DrawView_UIResource;
using DrawView_UIResource.SelectResource;
using SymeRo;
using SymeRo.CustomControl;
using SymeRo.DrawViewPage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;

namespace SymeRo.TextNode
{
    /// <summary>
    /// 文本框控件
    /// </summary>
    public partial class TextBoxNode : UserControl
    {
        /// <summary>
        /// 富文本框水印文字属性
        /// </summary>
        public static readonly DependencyProperty watermarkProperty =
                 DependencyProperty.Register("watermark", typeof(string),
                typeof(TextBoxNode),
                new PropertyMetadata(""));
        /// <summary>
        /// 水印文字
        /// </summary>
        public string watermark
        {
            get { return (string)GetValue(watermarkProperty); }
            set { SetValue(watermarkProperty, value); }
        }
        /// <summary>
        /// Logical font size, separate from the control's FontSize. It sets the minimum width
        /// (fontSize + 6), the base line height and the size SelectionLineSpace multiplies.
        /// Assigning the field or the fontSize property changes no element by itself.
        /// </summary>
        private double _fontSize = 18.0D;             // 字号
        public double fontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        /// <summary>
        /// Starts null. The control's own Foreground stays untouched until the setter runs, and
        /// then it is pushed straight through.
        /// </summary>
        private Brush _foreground = null;           // 字体颜色
        public Brush foreground
        {
            get { return _foreground; }
            set
            {
                _foreground = value;
                this.Foreground = _foreground;
            }
        }

        /// <summary>
        /// Same pattern as foreground: the setter copies the brush into the control's Background.
        /// </summary>
        private Brush _background = null;           // 背景颜色
        public Brush background
        {
            get { return _background; }
            set
            {
                _background = value;
                this.Background = _background;
            }
        }

        /// <summary>
        /// FindResource throws when the key is absent, so creating a node needs this font resource
        /// in application resources. Both constructors repeat the lookup.
        /// </summary>
        private FontFamily _fontFamily = new FontFamily(Application.Current.FindResource(StyleConfig.DefaultFontFamilyResourceKey).ToString());         // 字体类型
        public FontFamily fontFamily
        {
            get { return _fontFamily; }
            set
            {
                _fontFamily = value;
                this.FontFamily = _fontFamily;
            }
        }


        /// <summary>
        /// The setter writes to textBorder.Stroke, so it can run only after InitializeComponent has
        /// created textBorder.
        /// </summary>
        private Brush _textBorderBrush;     // 边框颜色
        public Brush textBorderBrush
        {
            get { return _textBorderBrush; }
            set
            {
                _textBorderBrush = value;
                textBorder.Stroke = _textBorderBrush;
            }
        }

        /// <summary>
        /// Written straight into the border's StrokeThickness; the constructor sets 1.
        /// </summary>
        private double _textBorderWidth;        // 边框宽度
        public double textBorderWidth
        {
            get { return _textBorderWidth; }
            set
            {
                _textBorderWidth = value;
                textBorder.StrokeThickness = _textBorderWidth;
            }
        }

        /// <summary>
        /// Setting this only recomputes _dottedType. It does not touch textBorder.StrokeDashArray,
        /// which must be assigned separately, as the constructor does after setting Dotted.
        /// </summary>
        private EnumTextBorerLineType _borderLineType;      // 边框线的模式：实线、虚线
        public EnumTextBorerLineType borderLineType
        {
            get
            {
                return _borderLineType;
            }
            set
            {
                _borderLineType = value;
                // Solid clears the dash pattern. Any other value uses {1}, which WPF repeats as a
                // one-thickness dash followed by a one-thickness gap.
                if (_borderLineType == EnumTextBorerLineType.Solid)
                    _dottedType = null;
                else
                    _dottedType = new DoubleCollection() { 1 };
            }
        }

        /// <summary>
        /// Dash array used for the border. Setting it here does not apply it to textBorder either.
        /// </summary>
        private DoubleCollection _dottedType;       // 虚线类型
        public DoubleCollection dottedType
        {
            get
            {
                return _dottedType;
            }
            set
            {
                _dottedType = value;
            }
        }

        /// <summary>
        /// 保存字符串
        /// </summary>
        public string strText
        {
            get
            {
                // The range covers the whole document. A FlowDocument's text ends with a paragraph
                // break, so an empty box reads as "\r\n", and callers strip "\r\n" before testing
                // for emptiness.
                TextRange textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
                return textRange.Text;
            }
        }




        private EnumTextType _textType;

        public EnumTextType textType
        {
            get { return _textType; }
            set { _textType = value; }
        }

        private Rect _bound;

        public Rect bound
        {
            get
            {
                // Recomputed on every read from the attached Left/Top and from Width/Height; the
                // private _bound field written by the transform methods is not read here. The
                // parent must be set, because its type name chooses between InkCanvas and Canvas
                // coordinates.
                if (this.Parent.GetType().Name == StyleConfig.inkCanvas)
                    return new Rect { X = InkCanvas.GetLeft(this), Y = InkCanvas.GetTop(this), Width = this.Width, Height = this.Height };
                else
                    return new Rect { X = Canvas.GetLeft(this), Y = Canvas.GetTop(this), Width = this.Width, Height = this.Height };
            }
        }


        /// <summary>
        /// Holds the object last passed to SetQuickStyle; SelectionForground resets it to null when
        /// a plain colour is applied.
        /// </summary>
        private object _quickType = null;

        public object quickType
        {
            get { return _quickType; }
            set { _quickType = value; }
        }

        /// <summary>
        /// The current list-prefix kind and its TextSymbol entry. SymbolType0 means no prefix to
        /// KeyUp and to SetTextSymbol, and symbolText stays null until SetTextSymbol finds a
        /// matching entry.
        /// </summary>
        private EnumTextSymbol symbolType = EnumTextSymbol.SymbolType1;
        private TextSymbol symbolText = null;

        public SelectContentControl selectedTool { get; set; }

        /// <summary>
        /// True between touch down and touch up. The mouse-down handler skips its own Focus call
        /// while it is set, and the focus handlers use it to open or close the on-screen keyboard.
        /// </summary>
        private bool isTouch = false;
        protected override void OnTouchDown(TouchEventArgs e)
        {
            // The flag is set before Focus so that the GotFocus handler, triggered by this call,
            // already sees a touch and opens the keyboard.
            isTouch = true;
            richTextBox.Focus();
            e.Handled = true;
        }
        protected override void OnTouchUp(TouchEventArgs e)
        {
            // Once this is cleared, a later LostFocus no longer closes the keyboard.
            isTouch = false;
            e.Handled = true;
        }
        /// <summary>
        /// Mouse presses anywhere on the node put the caret in the rich text box. Marking the event
        /// handled stops it from bubbling up to the page beneath.
        /// </summary>
        private void TextBoxNode_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!isTouch)
            {
                richTextBox.Focus();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Reference height, captured the first time it is 0 or NaN when text changes or the font
        /// size changes. In model mode the box never shrinks below it.
        /// </summary>
        private double mHeight = 0;
        /// <summary>
        /// 构造函数
        /// </summary>
        public TextBoxNode()
        {
            _fontSize = Convert.ToDouble(18);
            _fontFamily = new FontFamily(Application.Current.FindResource(StyleConfig.DefaultFontFamilyResourceKey).ToString());
            _quickType = null;
            symbolType = EnumTextSymbol.SymbolType1;
            symbolText = null;
            isTouch = false;
            mHeight = 0;
            isDefault = true;
            isModel = false;
            m_template = string.Empty;
            paragraph = new Paragraph();
            // InitializeComponent creates richTextBox, textBorder, grid and tbWatermark, so every
            // handler hookup and border setter below must come after it.
            InitializeComponent();
            richTextBox.TextChanged += new TextChangedEventHandler(RichTextBox_TextChanged);
            // Registered with handledEventsToo set to true, so the handler still runs after the
            // RichTextBox has marked the left-button-up event handled for its own text selection.
            richTextBox.AddHandler(System.Windows.UIElement.MouseLeftButtonUpEvent,
                new MouseButtonEventHandler(RichTextBox_MouseLeftButtonUP), true);
            // GotFocus and LostFocus are routed events that bubble, so focus entering or leaving
            // the inner rich text box also reaches these handlers on the user control.
            this.GotFocus += new RoutedEventHandler(RichTextBoxWatermark_GotFocus);
            this.LostFocus += new RoutedEventHandler(RichTextBoxWatermark_LostFocus);

            //设置默认动态边框
            borderLineType = EnumTextBorerLineType.Dotted;
            textBorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F1395A"));
            // Needed because the borderLineType setter above only filled _dottedType; this line is
            // what actually dashes the border.
            textBorder.StrokeDashArray = _dottedType;
            textBorderWidth = 1;

            //水平对齐方式：默认左对齐
            richTextBox.Document.TextAlignment = TextAlignment.Left;
            this.MouseDown += TextBoxNode_MouseDown;

            // The selection tool starts collapsed and is inserted at index 0, so the grid draws it
            // first, beneath the rich text box and border.
            SelectContentControl selectcontrol = new SelectContentControl("textNode");
            selectcontrol.Visibility = Visibility.Collapsed;
            this.selectedTool = selectcontrol;
            grid.Children.Insert(0, selectedTool);
            // An identity ScaleTransform is installed here because ScaleTransform(currentScale,
            // originalScale) and UndoTransform cast RenderTransform to ScaleTransform and multiply
            // its factors.
            ScaleTransform scalet = new ScaleTransform();
            scalet.ScaleX = 1;
            scalet.ScaleY = 1;
            richTextBox.RenderTransform = scalet;
            // Line height starts equal to fontSize (18); SelectionLineSpace later replaces it with
            // a multiple of fontSize.
            richTextBox.Document.LineHeight = fontSize;
            // The key handlers work as a pair: PreviewKeyDown sees Return before the box inserts
            // the new paragraph, and KeyUp sees it afterwards, when the paragraph exists and can
            // be given a prefix.
            richTextBox.KeyUp += RichTextBox_KeyUp;
            richTextBox.PreviewKeyDown += RichTextBox_PreviewKeyDown;
            this.FontSize = _fontSize;
        }


        /// <summary>
        /// 复制一个文本框
        /// </summary>
        /// <param name="text"></param>
        public TextBoxNode(TextBoxNode text, bool isTool = false)
        {
            _fontSize = Convert.ToDouble(18);
            _fontFamily = new FontFamily(Application.Current.FindResource(StyleConfig.DefaultFontFamilyResourceKey).ToString());
            _quickType = null;
            symbolType = EnumTextSymbol.SymbolType1;
            symbolText = null;
            isTouch = false;
            mHeight = 0;
            isDefault = true;
            isModel = false;
            m_template = string.Empty;
            paragraph = new Paragraph();
            // A copied node is editable only when isTool is true.
            if (isTool)
                this.IsEnabled = true;
            else
                this.IsEnabled = false;
            // Copied first so that _dottedType matches the source's line type before the border
            // object is taken over.
            this.borderLineType = text.borderLineType;
            // These assignments share the source's selection tool, border and rich text box with
            // the new node. They are not copies. The content element can show in one node only,
            // so it is taken from the source, which is left empty.
            this.selectedTool = text.selectedTool;
            //动态虚线边框
            this.textBorder = text.textBorder;
            this.textBorder.StrokeThickness = text.textBorder.StrokeThickness;
            this.textBorderWidth = text.textBorderWidth;
            this.textBorderBrush = text.textBorderBrush;

            object content = text.Content;
            text.Content = null;
            this.Content = content;

            // This constructor does not call InitializeComponent and attaches no event handlers.
            // Handlers attached by the source's constructor stay bound to the source node.
            this.FontFamily = text.FontFamily;
            this.FontStyle = text.FontStyle;
            this.FontWeight = text.FontWeight;
            this.Background = text.Background;
            // From here on, methods on this node act on the source's rich text box, which now
            // lives in the moved content.
            this.richTextBox = text.richTextBox;
            this.foreground = text.foreground;
            // The control's FontSize takes the source's logical fontSize, while this node's own
            // fontSize field keeps its reset value of 18.
            this.FontSize = text.fontSize;
            this.watermark = text.watermark;
            this.RenderTransformOrigin = text.RenderTransformOrigin;
            this.Width = text.Width;
            this.Height = text.Height;
            double left = 0;
            double top = 0;

            // Position is read through InkCanvas attached properties, whose default is NaN for a
            // source that was never placed on an InkCanvas.
            left = InkCanvas.GetLeft(text);
            top = InkCanvas.GetTop(text);

            InkCanvas.SetLeft(this, left);
            InkCanvas.SetTop(this, top);
        }

        #region 水印属性
        private void RichTextBoxWatermark_LostFocus(object sender, RoutedEventArgs e)
        {
            // The border is hidden first and shown again only when the document is empty (text ""
            // or the lone "\r\n" break), so an empty box stays visible as an outline with its
            // watermark.
            this.textBorder.Visibility = Visibility.Collapsed;
            TextRange textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
            if (textRange.Text == "" || textRange.Text == "\r\n")
            {
                tbWatermark.Visibility = Visibility.Visible;
                this.textBorder.Visibility = Visibility.Visible;
            }
            selectedTool.Visibility = Visibility.Collapsed;
            // Refreshes the page thumbnail so that it shows the edited text once editing ends.
            PageManager.GetInstance().UpdatePageThumb();
            // Only a focus change that happens during a touch closes the keyboard; mouse users get
            // no keyboard call.
            if (isTouch)
            {
                CommonMethod.CloseKeyboard();
            }
            // Puts the node back to z-index 0 in its parent panel when it loses focus.
            this.SetValue(Panel.ZIndexProperty, 0);
        }
        private void RichTextBoxWatermark_GotFocus(object sender, RoutedEventArgs e)
        {
            // Reapplies the logical font size to the control every time the node gains focus.
            FontSize = _fontSize;
            // When this node is one of several selected elements, the handler stops here, and the
            // watermark and the single-element selection are left as they are.
            if (ExcuteAttribuateCommand.GetInstance(null).selectedElementList != null
                && ExcuteAttribuateCommand.GetInstance(null).selectedElementList.Count > 1
                 && ExcuteAttribuateCommand.GetInstance(null).selectedElementList.Contains(sender))
            {
                e.Handled = true;
                return;
            }
            tbWatermark.Visibility = Visibility.Collapsed;
            // Registers this node as the selected element so the attribute command can act on it.
            ExcuteAttribuateCommand.GetInstance(null).SelectedElement<TextBoxNode>(this);
            if (isTouch)
            {
                CommonMethod.OpenKeyboard();
            }
        }

        #endregion
        /// <summary>
        /// isDefault chooses the resize rule in RichTextBox_TextChanged: true makes the height
        /// follow the content; false sets the width from measured text. Enter, a font size change,
        /// or a measured width wider than the page turns it back to true. isModel keeps mHeight as
        /// a minimum height. m_template is the resource key that CloneText uses for the watermark
        /// text.
        /// </summary>
        public bool isDefault = true;
        public bool isModel = false;
        public string m_template = string.Empty;
        /// <summary>
        /// The paragraph that SetText adds styled runs to. SetText replaces it whenever it is
        /// called without a TextParameter.
        /// </summary>
        private Paragraph paragraph;
        private void RichTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Reapplied on every change; it caps the undo stack at 100 units.
            richTextBox.UndoLimit = 100;

            // The start and end character rectangles give the top of the first line and the bottom
            // of the last. When either is empty, which means layout is not ready, the method
            // returns without resizing.
            Rect startRect = richTextBox.Document.ContentStart.GetCharacterRect(LogicalDirection.Forward);
            Rect endRect = richTextBox.Document.ContentEnd.GetCharacterRect(LogicalDirection.Forward);
            if (startRect.IsEmpty || endRect.IsEmpty) return;
            // Callers such as ScaleTransform and SelectionLineSpace pass null for both arguments,
            // which works because neither is read.
            if (mHeight == 0 || double.IsNaN(mHeight)) mHeight = Height;

            if (isDefault)
            {
                if (isModel)
                {
                    // Model mode grows but never shrinks below mHeight. Example: mHeight 40 with
                    // content from Top 2 to Bottom 80 gives 78 > 40, so Height becomes 88; content
                    // only 30 high sets Height back to 40.
                    if (endRect.Bottom - startRect.Top > mHeight)
                    {
                        Height = endRect.Bottom - startRect.Top + 10;
                        SelectToolManager.GetInstance().SetSelectHeight(Height, true);
                    }
                    else
                    {
                        Height = mHeight;
                        SelectToolManager.GetInstance().SetSelectHeight(Height, true);
                    }
                }
                else
                {
                    // Outside model mode the width has a floor of fontSize + 6, for example 24 at
                    // size 18, and the height always becomes content + 10, so it can shrink as
                    // well as grow.
                    if (Width < fontSize + 6)
                    {
                        Width = fontSize + 6;
                        SelectToolManager.GetInstance().SetSelectHeight(Width, false);
                    }
                    Height = endRect.Bottom - startRect.Top + 10;
                    SelectToolManager.GetInstance().SetSelectHeight(Height, true);
                }
            }
            else
            {
                // Width mode. Example: measured width 100 plus padding 20 gives 120, clamped to
                // MinWidth and MaxWidth (0 and infinity unless set). It is applied only while the
                // current page is wider; otherwise the node switches back to height mode for the
                // next change.
                var formattedText = GetFormattedText(richTextBox.Document);
                int padding = 20;

                var w = Math.Min(MaxWidth, Math.Max(MinWidth, formattedText.WidthIncludingTrailingWhitespace + padding));
                if (PageManager.GetInstance().curPageNode.Width > w)
                {
                    Width = w;
                    SelectToolManager.GetInstance().SetSelectHeight(Width, false);
                }
                else
                {
                    isDefault = true;
                }
            }
        }

        private static FormattedText GetFormattedText(FlowDocument doc)
        {
            // The FormattedText starts with the document-level font over the whole concatenated
            // text; the loop below then lays each run's own formatting over that run's character
            // span.
            var formattedText =
                 new FormattedText(
                      GetText(doc),
                      System.Globalization.CultureInfo.CurrentCulture,
                      doc.FlowDirection,
                      new Typeface(
                           doc.FontFamily,
                           doc.FontStyle,
                           doc.FontWeight,
                          doc.FontStretch),
                      doc.FontSize,
                      doc.Foreground);

            // The offset must advance in step with GetText: by the run length for a Run, and by
            // Environment.NewLine.Length for each Paragraph or LineBreak end. Example: runs "ab"
            // and "c" in one paragraph give the text "abc\r\n", with spans 0–2 and 2–3 and then 2
            // characters for the break.
            var offset = 0;
            foreach (var textElement in GetRunsAndParagraphs(doc))
            {
                var run = textElement as Run;
                if (run != null)
                {
                    var count = run.Text.Length;
                    formattedText.SetFontFamily(run.FontFamily, offset, count);
                    formattedText.SetFontSize(run.FontSize, offset, count);
                    formattedText.SetFontStretch(run.FontStretch, offset, count);
                    formattedText.SetFontStyle(run.FontStyle, offset, count);
                    formattedText.SetFontWeight(run.FontWeight, offset, count);
                    formattedText.SetForegroundBrush(run.Foreground, offset, count);
                    formattedText.SetTextDecorations(run.TextDecorations, offset, count);
                    offset += count;
                }
                else
                {
                    offset += Environment.NewLine.Length;
                }
            }
            return formattedText;
        }

        private static IEnumerable<TextElement> GetRunsAndParagraphs(FlowDocument doc)
        {
            // Walks every context position up to ContentEnd; GetNextContextPosition returns null
            // after the end, which the null check uses to stop the loop.
            for (var position = doc.ContentStart;
                 position != null && position.CompareTo(doc.ContentEnd) <= 0;
                 position = position.GetNextContextPosition(LogicalDirection.Forward))
            {
                // When the next symbol is an element end, the pointer's Parent is the element
                // being closed. Elements are therefore yielded in closing order: a paragraph's
                // runs come before the paragraph itself.
                if (position.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementEnd)
                {
                    var run = position.Parent as Run;
                    if (run != null)
                        yield return run;
                    else
                    {
                        var p = position.Parent as Paragraph;
                        if (p != null)
                            yield return p;
                        else
                        {
                            // End tags of any other element, such as Span, List or Section, yield
                            // nothing; Runs nested inside a Span are still reached through their
                            // own end tags.
                            var lb = position.Parent as LineBreak;
                            if (lb != null)
                                yield return lb;
                        }
                    }
                }
            }
        }
        private static string GetText(FlowDocument doc)
        {
            var sb = new StringBuilder();
            foreach (var e in GetRunsAndParagraphs(doc))
            {
                var r = e as Run;
                // Every non-Run element adds a line break, which matches the offset step in
                // GetFormattedText.
                sb.Append(r == null ? Environment.NewLine : r.Text);
            }
            return sb.ToString();
        }
        private void RichTextBox_MouseLeftButtonUP(object sender, MouseButtonEventArgs e)
        {
            // Runs only while TextManager's textFlag is set, and it clears the flag, so the stored
            // style is applied to one selection only.
            if (TextManager.GetInstance().textFlag)
            {
                // Resets the cursor to the I-beam on every TextBoxNode in the current page's cache
                // layer, not only on this one.
                for (int i = 0; i < PageManager.GetInstance().curPageNode.cacheLayer.Children.Count; i++)
                {
                    var item = PageManager.GetInstance().curPageNode.cacheLayer.Children[i];

                    if (item is TextBoxNode)
                    {
                        (item as TextBoxNode).richTextBox.Cursor = Cursors.IBeam;
                    }
                }
                TextManager.GetInstance().textFlag = false;
                // Copies each property held in TextManager's textBrushType onto the current
                // selection. The effect at the end goes on the whole rich text box, because an
                // Effect cannot be applied to a text range.
                this.richTextBox.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, TextManager.GetInstance().textBrushType.fontFamily);
                this.richTextBox.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, TextManager.GetInstance().textBrushType.fontSize);
                this.richTextBox.Selection.ApplyPropertyValue(TextElement.FontWeightProperty, TextManager.GetInstance().textBrushType.fontWeight);
                this.richTextBox.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, TextManager.GetInstance().textBrushType.foreground);
                this.richTextBox.Selection.ApplyPropertyValue(TextElement.BackgroundProperty, TextManager.GetInstance().textBrushType.background);
                this.richTextBox.Selection.ApplyPropertyValue(TextElement.FontStyleProperty, TextManager.GetInstance().textBrushType.fontStyle);
                this.richTextBox.Selection.ApplyPropertyValue(Inline.TextDecorationsProperty, TextManager.GetInstance().textBrushType.textDecorations);
                this.richTextBox.Effect = TextManager.GetInstance().textBrushType.effect;
            }
        }
        private void richTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Paragraph breaks are removed first, so a selection made of line ends only counts as
            // empty and does not refresh the attribute display.
            string selectText = this.richTextBox.Selection.Text.Replace("\r\n", "");
            if (!string.IsNullOrEmpty(selectText))
                ExcuteAttribuateCommand.GetInstance(null).SetElementDefaultAttri<TextBoxNode>(this);

        }
        private void RichTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Switches to height mode before Return inserts the new paragraph, so the TextChanged
            // it triggers grows the height instead of measuring the width.
            if (e.Key == Key.Return) isDefault = true;
        }
        private void RichTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // This runs on key up, after the new paragraph exists, so the new paragraph can get the
            // prefix.
            if (e.Key == Key.Return && symbolType != EnumTextSymbol.SymbolType0)
            {
                // Does nothing when no prefix kind has been set.
                if (symbolText == null) return;
                if (!symbolText.isIndex)
                {
                    // A bullet prefix is the symbol followed by five spaces, put before the first
                    // inline of the caret's paragraph. When the caret is not inside a paragraph,
                    // the last block is used. The paragraph must already hold an inline, because
                    // First throws on an empty collection.
                    int blockCount = this.richTextBox.Document.Blocks.Count;
                    Run run = new Run(symbolText.symbol + "     ");
                    Paragraph caretParagraph = this.richTextBox.CaretPosition.Paragraph ?? (Paragraph)this.richTextBox.Document.Blocks.ElementAt(blockCount - 1);
                    caretParagraph.Inlines.InsertBefore(caretParagraph.Inlines.First(), run);
                }
                else
                {
                    //数值
                    if (symbolText.symbol == "0")
                    {
                        // Counts the numbered paragraphs in order, leaving out the last. count
                        // rises only when paragraph i starts with exactly "count.   ". Example:
                        // "1.   a" and "2.   b" give 3, so the last paragraph gets "3.   ". The
                        // first inline of each block is cast to Run and each block to Paragraph.
                        int count = 1;
                        for (int i = 0; i < this.richTextBox.Document.Blocks.Count - 1; i++)
                        {
                            string symbolStr = count.ToString();
                            if (((Run)((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.First()).Text == symbolStr + ".   ")
                            {
                                count++;
                            }
                        }

                        Run run = new Run(count.ToString() + ".   ");
                        ((Paragraph)this.richTextBox.Document.Blocks.ElementAt(this.richTextBox.Document.Blocks.Count - 1)).Inlines.InsertBefore(((Paragraph)this.richTextBox.Document.Blocks.ElementAt(this.richTextBox.Document.Blocks.Count - 1)).Inlines.First(), run);
                    }
                    //字母
                    else
                    {
                        // Same count with letters, starting from the first character of the
                        // symbol. Example: symbol "A" with earlier "A.   " and "B.   " gives count
                        // 2, so the new prefix is 'A' + 2, which is "C.   ".
                        int count = 0;
                        for (int i = 0; i < this.richTextBox.Document.Blocks.Count - 1; i++)
                        {
                            string symbolStr = ((char)(symbolText.symbol.ToCharArray()[0] + count)).ToString();
                            if (((Run)((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.First()).Text == symbolStr + ".   ")
                            {
                                count++;
                            }
                        }

                        Run run = new Run(((char)(symbolText.symbol.ToCharArray()[0] + count)).ToString() + ".   ");
                        ((Paragraph)this.richTextBox.Document.Blocks.ElementAt(this.richTextBox.Document.Blocks.Count - 1)).Inlines.InsertBefore(((Paragraph)this.richTextBox.Document.Blocks.ElementAt(this.richTextBox.Document.Blocks.Count - 1)).Inlines.First(), run);
                    }
                }


            }
        }
        /// <summary>
        /// 编辑器命令执行
        /// </summary>
        /// <param name="command"></param>
        /// <param name="par"></param>
        public void CmdExecute(RoutedUICommand command, object par = null)
        {
            // The rich text box is the command target, so editing commands such as toggling bold
            // act on its selection.
            command.Execute(par, this.richTextBox);
        }
        /// <summary>
        /// 上标
        /// </summary>
        public void Superscript()
        {
            //设置选中区域字体大小
            richTextBox.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, 12.0D);
            //设置选中区域上下标
            TextRange textChangeRange = new TextRange(richTextBox.Selection.Start, richTextBox.Selection.End);
            textChangeRange.ApplyPropertyValue(Inline.BaselineAlignmentProperty, BaselineAlignment.Superscript);
            //未选中光标位置
            richTextBox.Selection.Select(richTextBox.Selection.End, richTextBox.Selection.End);
            richTextBox.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, this.fontSize);
            richTextBox.Selection.ApplyPropertyValue(Inline.BaselineAlignmentProperty, BaselineAlignment.Center);
        }
        /// <summary>
        /// 下标
        /// </summary>
        public void Subscript()
        {
            //设置选中区域字体大小
            richTextBox.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, 12.0D);
            //设置选中区域上下标
            TextRange textChangeRange = new TextRange(richTextBox.Selection.Start, richTextBox.Selection.End);
            textChangeRange.ApplyPropertyValue(Inline.BaselineAlignmentProperty, BaselineAlignment.Subscript);
            //未选中光标位置
            richTextBox.Selection.Select(richTextBox.Selection.End, richTextBox.Selection.End);
            richTextBox.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, this.fontSize);
            richTextBox.Selection.ApplyPropertyValue(Inline.BaselineAlignmentProperty, BaselineAlignment.Center);
        }

        /// <summary>
        /// 清除格式
        /// </summary>
        public void ClearFormat()
        {
            // Selects the whole document and removes every local text property, the effect and any
            // opacity change. The attribute command is then told to resync its opacity display,
            // and the caret is left at the end of the document.
            this.richTextBox.SelectAll();
            this.richTextBox.Selection.ClearAllProperties();
            this.richTextBox.Effect = null;
            this.richTextBox.Opacity = 1;
            ExcuteAttribuateCommand.GetInstance(null).SetTextOpacity();
            this.richTextBox.Selection.Select(this.richTextBox.Selection.End, this.richTextBox.Selection.End);
        }

        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="font"></param>
        public void SelectionFontFamily(string font)
        {
            // With no selection the font goes to the whole document, and the selection is
            // collapsed again only in that case, so a selection made by the user stays selected.
            bool selectedAll = false;
            if (richTextBox.Selection.Text == string.Empty)
            {
                richTextBox.SelectAll();
                selectedAll = true;
            }
            richTextBox.Focus();
            // Only the _fontFamily field is updated; the control's own FontFamily is left
            // unchanged.
            _fontFamily = new FontFamily(font);
            richTextBox.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, font);
            if (selectedAll)
                richTextBox.Selection.Select(richTextBox.Selection.End, richTextBox.Selection.End);
        }
        public void SelectionBackground(Brush brush)
        {
            // With no selection, the background is set as an inherited TextElement property on the
            // rich text box itself rather than on a range. A Brush argument picks this overload;
            // any other argument type goes to SelectionBackground(object).
            if (richTextBox.Selection.Text == string.Empty)
                richTextBox.SetValue(TextElement.BackgroundProperty, brush);
            else
                richTextBox.Selection.ApplyPropertyValue(TextElement.BackgroundProperty, brush);
        }

        public void SelectionFontSize(object obj)
        {
            if (obj != null)
            {
                // The argument is parsed from its string form, so a boxed number or a numeric
                // string both work. A non-numeric value throws FormatException.
                double val = double.Parse(obj.ToString());
                fontSize = val;
                richTextBox.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, fontSize);
                // After the new size is applied, the node is forced into height mode and the
                // resize from RichTextBox_TextChanged is repeated here directly, without the
                // empty-rectangle check. Example: size 36 with Width 30 raises Width to 42.
                isDefault = true;
                Rect startRect = richTextBox.Document.ContentStart.GetCharacterRect(LogicalDirection.Forward);
                Rect endRect = richTextBox.Document.ContentEnd.GetCharacterRect(LogicalDirection.Forward);
                if (mHeight == 0 || double.IsNaN(mHeight)) mHeight = Height;
                if (isModel)
                {
                    if (endRect.Bottom - startRect.Top > mHeight)
                    {
                        this.Height = endRect.Bottom - startRect.Top + 10;
                        SelectToolManager.GetInstance().SetSelectHeight(this.Height, true);
                    }
                    else
                    {
                        this.Height = mHeight;
                        SelectToolManager.GetInstance().SetSelectHeight(this.Height, true);
                    }
                }
                else
                {
                    if (Width < fontSize + 6)
                    {
                        this.Width = fontSize + 6;
                        SelectToolManager.GetInstance().SetSelectHeight(Width, false);
                    }
                    Height = endRect.Bottom - startRect.Top + 10;
                    SelectToolManager.GetInstance().SetSelectHeight(Height, true);
                }
            }
        }
        public void SelectionFontWeight(object fontWeight)
        {
            // Same select-all-when-empty and collapse-after pattern as SelectionFontFamily,
            // applied to font weight.
            bool selectedAll = false;
            if (richTextBox.Selection.Text == string.Empty)
            {
                richTextBox.SelectAll();
                selectedAll = true;
            }
            richTextBox.Focus();
            richTextBox.Selection.ApplyPropertyValue(TextElement.FontWeightProperty, fontWeight);
            if (selectedAll)
                richTextBox.Selection.Select(richTextBox.Selection.End, richTextBox.Selection.End);
        }

        public void SelectionForground(object brush)
        {
            // Clears quickType, so the node no longer records a quick style once a plain colour is
            // chosen.
            quickType = null;
            if (richTextBox.Selection.Text == string.Empty)
                richTextBox.SetValue(TextElement.ForegroundProperty, brush);
            else
                richTextBox.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, brush);
        }
        public void SelectionBackground(object brush)
        {
            // Unlike the Brush overload, an empty selection here becomes a select-all, and the
            // selection is left covering the whole document.
            if (richTextBox.Selection.Text == string.Empty)
                richTextBox.SelectAll();
            richTextBox.Selection.ApplyPropertyValue(TextElement.BackgroundProperty, brush);
        }
        public void TextVeriticalAlignment(EnumTextAttribuateType align)
        {
            // Sets the node's own alignment inside its container; values other than the three
            // listed change nothing.
            switch (align)
            {
                case EnumTextAttribuateType.TopAlign:
                    this.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case EnumTextAttribuateType.MiddleAlign:
                    this.VerticalAlignment = VerticalAlignment.Center;
                    break;
                case EnumTextAttribuateType.BottomAlign:
                    this.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                default:
                    break;
            }
        }
        public void SetText(string text, int indent, double? marginLeft = null, TextParameter parameter = null)
        {
            try
            {
                // Without a TextParameter, each call adds a new paragraph holding one run, with
                // the optional left margin and first-line indent. That paragraph becomes the
                // current one for later styled calls.
                if (parameter == null)
                {
                    paragraph = new Paragraph();
                    if (marginLeft != null) paragraph.Margin = new Thickness(marginLeft.Value, 0, 0, 0);
                    paragraph.TextIndent = Convert.ToDouble(indent);
                    Run run = new Run(text);
                    paragraph.Inlines.Add(run);
                    richTextBox.Document.Blocks.Add(paragraph);
                }
                else
                {
                    // With a TextParameter, the run takes every formatting value from the
                    // parameter and is added to the current paragraph. Example: SetText("a", 0)
                    // followed by SetText("b", 0, null, p) gives one paragraph reading "ab".
                    Run run = new Run(text);
                    run.Foreground = parameter.foreground;
                    run.FontFamily = parameter.fontFamily;
                    run.FontSize = parameter.fontSize;
                    run.FontStretch = parameter.fontStretch;
                    run.FontStyle = parameter.fontStyle;
                    run.FontWeight = parameter.fontWeight;
                    run.BaselineAlignment = parameter.baselineAlignment;
                    run.TextDecorations = parameter.textDecorations;
                    run.Background = parameter.background;
                    paragraph.Inlines.Add(run);
                    // The paragraph is added to the document only while it has no parent, so
                    // consecutive styled runs share one paragraph instead of adding it twice.
                    if (paragraph.Parent == null)
                        richTextBox.Document.Blocks.Add(paragraph);
                    fontSize = parameter.fontSize;
                    // The fontFamily setter also pushes the family to the control's FontFamily.
                    fontFamily = parameter.fontFamily;
                }
            }
            catch (Exception e)
            {
                // Any exception is written to the log and not rethrown, so runs or paragraphs
                // added before the failure stay in the document.
                DrawViewLog.WriteLog("txt set txet:" + e.ToString());
            }
        }
        /// <summary>
        /// 位置设置
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetPosition(double x, double y, double width, double height)
        {
            // Always writes InkCanvas attached properties, whatever the parent's type.
            InkCanvas.SetLeft(this, x);
            InkCanvas.SetTop(this, y);
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// 设置快速样式
        /// </summary>
        /// <param name="obj"></param>
        public void SetQuickStyle(object obj)
        {
            // The argument is cast to ImageRadioButton; the branch depends on whether the button
            // carries an image (enabledSource).
            quickType = obj;

            selectedTool.Visibility = Visibility.Visible;
            ImageRadioButton imageBtn = obj as ImageRadioButton;
            DropShadowEffect shadoWeffect = new DropShadowEffect();
            //选中样式
            if (imageBtn.enabledSource == null)
            {
                QuickStyle qs = imageBtn.quickStyle;
                // The fill brush is matched by its string form against a fixed ARGB value; a match
                // clears all formatting instead of applying a colour.
                if (qs.fillBrush1.ToString() == "#00FFFFFF")
                {
                    ClearFormat();
                }
                else
                {
                    // A new brush with the same Color is made, so the selection gets its own brush
                    // instance rather than the quick style's brush.
                    SolidColorBrush fill1 = new SolidColorBrush(((SolidColorBrush)qs.fillBrush1).Color);
                    this.richTextBox.Selection.ApplyPropertyValue(TextElement.FontWeightProperty, FontWeights.Normal);
                    //阴影
                    shadoWeffect.Color = qs.shaowColor;
                    shadoWeffect.ShadowDepth = qs.shaowShadowDepth;
                    shadoWeffect.BlurRadius = qs.shaowBlurRadius;
                    this.richTextBox.Effect = shadoWeffect;
                    this.richTextBox.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, fill1);
                }
            }
            else
            {
                //图片样式
                shadoWeffect.ShadowDepth = 0;
                shadoWeffect.BlurRadius = 0;
                this.richTextBox.Effect = shadoWeffect;
                ImageBrush bstyle = new ImageBrush();
                bstyle.TileMode = TileMode.Tile;
                string seltext = richTextBox.Selection.Text;
                // An empty selection returns here, after the effect has already been replaced.
                if (seltext == string.Empty) return;
                // Each tile is 1/n of the text bounds wide, where n is the selected length without
                // line breaks, so the image repeats once per character. Example: "abcd" gives a
                // viewport 0.25 wide and four tiles.
                double viewprotx = (double)1 / seltext.Replace("\r\n", "").Length;
                bstyle.Viewport = new Rect(0, 0, viewprotx, 1);
                bstyle.ImageSource = imageBtn.enabledSource;
                this.richTextBox.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, bstyle);
            }
        }
        /// <summary>
        /// 设置符号
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="listSymbol"></param>
        public void SetTextSymbol(object obj, List<TextSymbol> listSymbol)
        {
            selectedTool.Visibility = Visibility.Visible;
            string symbol = obj as string;

            // When parsing fails, type holds the enum's default value, and it is still stored in
            // symbolType below.
            Enum.TryParse<EnumTextSymbol>(symbol, out EnumTextSymbol type);

            #region 去除之前存在的符号

            // First removes the prefixes of the previous kind. Removal works only by exact text,
            // so the prefix formats (symbol plus five spaces, or "X." plus three spaces) must stay
            // the same as in KeyUp and in the insert code below.
            if (symbolType != EnumTextSymbol.SymbolType0 && symbolText != null)
            {
                if (!symbolText.isIndex)
                {
                    int blockCount = this.richTextBox.Document.Blocks.Count;
                    Run run = new Run(symbolText.symbol + "     ");
                    for (int i = 0; i < blockCount; i++)
                    {
                        if (((Run)((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.First()).Text == run.Text)
                            ((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.Remove(((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.First());
                    }
                }
                else
                {
                    int blockCount = this.richTextBox.Document.Blocks.Count;
                    //数值
                    if (symbolText.symbol == "0")
                    {
                        // Each paragraph is compared with "1.   " up to "n.   ", where n is the
                        // block count; the first match is removed and the inner loop stops.
                        // Example: 3 paragraphs try "1.   ", "2.   " and "3.   ".
                        for (int i = 0; i < blockCount; i++)
                        {
                            for (int j = 0; j < blockCount; j++)
                            {
                                int count = j + 1;
                                string symbolStr = count.ToString();
                                Run run1 = new Run(symbolStr + ".   ");
                                if (((Run)((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.First()).Text == run1.Text)
                                {
                                    ((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.Remove(((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.First());
                                    break;
                                }
                            }
                        }
                    }
                    //字母
                    else
                    {
                        // The letter variant tries the symbol's first character plus 0 to n − 1,
                        // so symbol "A" with 3 blocks tries "A.", "B." and "C." with the three
                        // spaces.
                        for (int i = 0; i < blockCount; i++)
                        {
                            for (int j = 0; j < blockCount; j++)
                            {
                                Run run1 = new Run(((char)(symbolText.symbol.ToCharArray()[0] + j)).ToString() + ".   ");
                                if (((Run)((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.First()).Text == run1.Text)
                                {
                                    ((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.Remove(((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.First());
                                    break;
                                }
                            }
                        }
                    }

                }
            }
            #endregion

            // The new state is stored before the null check, so an unknown name leaves the
            // paragraphs without prefixes and symbolText null, and KeyUp then adds nothing.
            TextSymbol tseltSymbol = listSymbol.Find(o => o.symbolName == symbol);

            symbolType = type;
            symbolText = tseltSymbol;
            if (tseltSymbol == null)
                return;
            //符号
            if (!tseltSymbol.isIndex)
            {
                // Every paragraph gets the same bullet run, placed before its first inline.
                int blockCount = this.richTextBox.Document.Blocks.Count;
                for (int i = 0; i < blockCount; i++)
                {
                    Run run = new Run(tseltSymbol.symbol + "     ");
                    ((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.InsertBefore(((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.First(), run);
                }

            }
            else
            {
                int blockCount = this.richTextBox.Document.Blocks.Count;
                //数值
                if (tseltSymbol.symbol == "0")
                {
                    // Numbers follow the block position. Example: 3 paragraphs get "1.   ", "2.
                    // " and "3.   ".
                    for (int i = 0; i < blockCount; i++)
                    {
                        int count = i + 1;
                        string symbolStr = count.ToString();
                        Run run = new Run(symbolStr + ".   ");
                        ((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.InsertBefore(((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.First(), run);
                    }
                }
                //字母
                else
                {
                    for (int i = 0; i < blockCount; i++)
                    {
                        // Letters count up from the symbol's first character. Example: symbol "a"
                        // over 3 paragraphs gives "a.", "b." and "c." prefixes.
                        string symbolStr = ((char)(tseltSymbol.symbol.ToCharArray()[0] + i)).ToString();
                        Run run = new Run(symbolStr + ".   ");

                        ((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.InsertBefore(((Paragraph)this.richTextBox.Document.Blocks.ElementAt(i)).Inlines.First(), run);
                    }
                }
            }
        }
        /// <summary>
        /// 设置行间距
        /// </summary>
        public void SelectionLineSpace(object obj)
        {
            // The spacing is a multiple of the logical fontSize. Example: "1.5" at size 18 gives a
            // line height of 27. The resize handler is then run at once so the box fits the new
            // spacing.
            this.richTextBox.Document.LineHeight = double.Parse(obj.ToString()) * fontSize;
            RichTextBox_TextChanged(null, null);
        }

        #region 效果
        /// <summary>
        /// 设置阴影样式
        /// </summary>
        /// <param name="obj"></param>
        public void SetTextShadowStyle(object obj)
        {
            QuickStyle data = obj as QuickStyle;
            DropShadowEffect shader = new DropShadowEffect();
            // The incoming value is treated as transparency in percent. Example: 30 gives opacity
            // |30 − 100| / 100 = 0.7.
            shader.Opacity = Math.Abs(data.shaowOpacity - 100) / 100;
            shader.BlurRadius = data.shaowBlurRadius;
            shader.Color = data.shaowColor;
            // Maps the incoming angle to DropShadowEffect's counter-clockwise-from-right angle as
            // 90 − d. Example: d = 90 gives 0, a shadow to the right; d = 180 gives −90, a shadow
            // below.
            shader.Direction = -(data.shaowDirection - 90);
            shader.ShadowDepth = data.shaowShadowDepth;
            this.richTextBox.Effect = shader;
        }
        public void ChangeTextShadowColor(object obj)
        {
            DropShadowEffect shaodowEffect = new DropShadowEffect()
            {
                BlurRadius = 0,
                Direction = 90,
                ShadowDepth = 0

            };
            // The colour changes only when an effect is already set. The default effect built
            // above is then replaced by the existing one and never used; with no effect, nothing
            // changes.
            if (richTextBox.Effect != null)
            {
                shaodowEffect = this.richTextBox.Effect as DropShadowEffect;
                // The colour is parsed from the argument's string form by ColorConverter, which
                // accepts named colours and hex forms.
                shaodowEffect.Color = (Color)ColorConverter.ConvertFromString(obj.ToString());
                this.richTextBox.Effect = shaodowEffect;
            }
        }
        #endregion


        #region 变换相关
        /// <summary>
        /// 平移
        /// </summary>
        /// <param name="offsetX"></param>
        /// <param name="offsetY"></param>

        public void TranslateTransform(double offsetX, double offsetY)
        {
            // The Canvas values are read first and replaced by the InkCanvas values when the
            // parent is an InkCanvas. A parent of any other type name leaves the node where it is.
            double left = Canvas.GetLeft(this);
            double top = Canvas.GetTop(this);
            if (this.Parent.GetType().Name == StyleConfig.inkCanvas)
            {

                left = InkCanvas.GetLeft(this);
                top = InkCanvas.GetTop(this);
                InkCanvas.SetLeft(this, left + offsetX);
                InkCanvas.SetTop(this, top + offsetY);
            }
            else if (this.Parent.GetType().Name == StyleConfig.canvasName)
            {
                Canvas.SetLeft(this, left + offsetX);
                Canvas.SetTop(this, top + offsetY);
            }
        }
        /// <summary>
        /// 缩放
        /// </summary>
        /// <param name="rect"></param>
        public void ScaleTransform(Rect rect)
        {
            // Size and position come straight from the rectangle, and then the resize handler
            // runs. In height mode it can replace the height set here, for example outside model
            // mode it becomes content height + 10.
            this.Width = rect.Width;
            this.Height = rect.Height;

            if (this.Parent.GetType().Name == StyleConfig.inkCanvas)
            {

                InkCanvas.SetLeft(this, rect.X);
                InkCanvas.SetTop(this, rect.Y);
            }
            else if (this.Parent.GetType().Name == StyleConfig.canvasName)
            {

                Canvas.SetLeft(this, rect.X);
                Canvas.SetTop(this, rect.Y);
            }
            RichTextBox_TextChanged(null, null);
        }


        /// <summary>
        /// 缩放
        /// </summary>
        /// <param name="currentScale"></param>
        /// <param name="originalScale"></param>
        public void ScaleTransform(double currentScale, double originalScale)
        {
            // With ratio r = currentScale / originalScale, the size, the rich text box's render
            // scale, the InkCanvas position and _bound are all multiplied by r. Example: r = 2
            // turns 100×50 at (10, 20) into 200×100 at (20, 40). The font size is not changed; the
            // text is only drawn larger.
            this.Width = this.Width * currentScale / originalScale;
            this.Height = this.Height * currentScale / originalScale;

            ScaleTransform scale = (ScaleTransform)richTextBox.RenderTransform;
            scale.ScaleX *= (currentScale / originalScale);
            scale = (ScaleTransform)richTextBox.RenderTransform;
            scale.ScaleY *= (currentScale / originalScale);
            double top = InkCanvas.GetTop(this) * currentScale / originalScale;
            double left = InkCanvas.GetLeft(this) * currentScale / originalScale;
            _bound = new Rect(left, top, _bound.Width * currentScale / originalScale, _bound.Height * currentScale / originalScale);
            InkCanvas.SetTop(this, top);
            InkCanvas.SetLeft(this, left);
        }

        /// <summary>
        /// 缩放
        /// </summary>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        public void ScaleTransform(double scaleX, double scaleY, double flag)
        {
            // Size and position are scaled about the panel origin. The control's font size is
            // truncated to a whole number, for example 15 × 1.3 = 19.5 becomes 19, while the
            // fontSize field at the end is multiplied without truncation, so the two can differ.
            this.Width *= scaleX;
            this.Height *= scaleY;
            richTextBox.FontSize = (int)(richTextBox.FontSize * scaleX);
            double top = 0;
            double left = 0;
            top = Canvas.GetTop(this) * scaleY;
            left = Canvas.GetLeft(this) * scaleX;
            if (this.Parent.GetType().Name == StyleConfig.inkCanvas)
            {

                top = InkCanvas.GetTop(this) * scaleY;
                left = InkCanvas.GetLeft(this) * scaleX;
                _bound = new Rect(left, top, _bound.Width * scaleX, _bound.Height * scaleY);
                InkCanvas.SetTop(this, top);
                InkCanvas.SetLeft(this, left);
            }
            else if (this.Parent.GetType().Name == StyleConfig.canvasName)
            {

                _bound = new Rect(left, top, _bound.Width * scaleX, _bound.Height * scaleY);
                Canvas.SetTop(this, top);
                Canvas.SetLeft(this, left);
            }
            fontSize *= scaleX;
        }
        /// <summary>
        /// 手势缩放
        /// </summary>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        public void GestureTransform(double scaleX, double scaleY, Point center, bool IsUndo = false)
        {
            if (IsUndo)
            {
                UndoTransform(scaleX, scaleY);
            }
            else
            {
                this.Width *= scaleX;
                this.Height *= scaleY;
                // The offset keeps the gesture centre fixed. Example: left 100, centre 200 and
                // scale 2 give (200 − 100) × (1 − 2) = −100, so left becomes 0 and the point 200
                // is still 200 units from the new left edge. The offset always comes from
                // InkCanvas values, even for a Canvas parent.
                double offsetx = (center.X - InkCanvas.GetLeft(this)) * (1 - scaleX);
                double offsety = (center.Y - InkCanvas.GetTop(this)) * (1 - scaleY);
                if (this.Parent.GetType().Name == StyleConfig.inkCanvas)
                {

                    double left = InkCanvas.GetLeft(this) + offsetx;
                    double top = InkCanvas.GetTop(this) + offsety;
                    _bound = new Rect(left, top, _bound.Width * scaleX, _bound.Height * scaleY);
                    InkCanvas.SetTop(this, top);
                    InkCanvas.SetLeft(this, left);
                }
                else if (this.Parent.GetType().Name == StyleConfig.canvasName)
                {

                    double left = Canvas.GetLeft(this) + offsetx;
                    double top = Canvas.GetTop(this) + offsety;
                    _bound = new Rect(left, top, _bound.Width * scaleX, _bound.Height * scaleY);
                    Canvas.SetTop(this, top);
                    Canvas.SetLeft(this, left);
                }
                // After resizing, the content rule runs again, so the height can be recalculated
                // from the text.
                RichTextBox_TextChanged(null, null);
            }

        }



        /// <summary>
        /// 手势缩放
        /// </summary>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        public void GestureTransform(double scaleX, double scaleY, bool IsUndo = false)
        {
            if (IsUndo)
            {
                UndoTransform(scaleX, scaleY);
            }
            else
            {
                this.Width *= scaleX;
                this.Height *= scaleY;
                // The offsets use Width and Height after they have been scaled. Example: Width 100
                // and scale 2 make Width 200, and the offset 200 × (1 − 2) / 2 = −100 moves the
                // left edge by −100.
                double offsetx = this.Width * (1 - scaleX) / 2;
                double offsety = this.Height * (1 - scaleY) / 2;
                if (this.Parent.GetType().Name == StyleConfig.inkCanvas)
                {

                    double left = InkCanvas.GetLeft(this) + offsetx;
                    double top = InkCanvas.GetTop(this) + offsety;
                    _bound = new Rect(left, top, _bound.Width * scaleX, _bound.Height * scaleY);
                    InkCanvas.SetTop(this, top);
                    InkCanvas.SetLeft(this, left);
                }
                else if (this.Parent.GetType().Name == StyleConfig.canvasName)
                {

                    double left = Canvas.GetLeft(this) + offsetx;
                    double top = Canvas.GetTop(this) + offsety;
                    _bound = new Rect(left, top, _bound.Width * scaleX, _bound.Height * scaleY);
                    Canvas.SetTop(this, top);
                    Canvas.SetLeft(this, left);
                }
                RichTextBox_TextChanged(null, null);
            }

        }




        /// <summary>
        /// Handle-drag resize. x and y are pointer deltas, and hor and ver name the edge being
        /// dragged. The resize handler runs only for side handles (ver Center), so dragging the top
        /// or bottom keeps a manual height.
        /// </summary>
        public void ScaleTransform(double x, double y, HorizontalAlignment hor, VerticalAlignment ver)
        {
            #region hor
            switch (hor)
            {
                case HorizontalAlignment.Right:
                    this.selectedTool.HorizontalAlignment = HorizontalAlignment.Left;
                    // The right edge grows by x only while the resulting width stays positive; the
                    // selection tool is anchored to the left.
                    if (this.Width + x > 0)
                        this.Width += x;
                    if (ver == VerticalAlignment.Center)
                        RichTextBox_TextChanged(null, null);
                    break;
                case HorizontalAlignment.Left:
                    this.selectedTool.HorizontalAlignment = HorizontalAlignment.Right;
                    this.richTextBox.HorizontalAlignment = HorizontalAlignment.Left;
                    if (this.Parent.GetType().Name == StyleConfig.inkCanvas)
                    {
                        // The left edge moves by x even when the width check below rejects the
                        // change. Example: left 50, width 100 and x = −10 give left 40 and width
                        // 110.
                        InkCanvas.SetLeft(this, InkCanvas.GetLeft(this) + x);
                    }
                    else if (this.Parent.GetType().Name == StyleConfig.canvasName)
                    {
                        Canvas.SetLeft(this, Canvas.GetLeft(this) + x);
                    }
                    if (this.Width > Math.Abs(x))
                        this.Width -= x;
                    if (ver == VerticalAlignment.Center)
                        RichTextBox_TextChanged(null, null);
                    break;
                case HorizontalAlignment.Center:
                    break;
                default:
                    break;
            }

            #endregion
            #region ver
            switch (ver)
            {
                case VerticalAlignment.Top:
                    if (this.Parent.GetType().Name == StyleConfig.inkCanvas)
                    {
                        InkCanvas.SetTop(this, InkCanvas.GetTop(this) + y);
                    }
                    else if (this.Parent.GetType().Name == StyleConfig.canvasName)
                    {
                        Canvas.SetTop(this, Canvas.GetTop(this) + y);
                    }
                    // The top edge moves the node by y and shrinks the height by the same amount,
                    // but only while the result stays positive.
                    if (this.Height - y > 0)
                        this.Height -= y;
                    break;
                case VerticalAlignment.Center:
                    break;
                case VerticalAlignment.Bottom:
                    // The bottom edge grows the height by y while it stays positive.
                    if (this.Height + y > 0)
                        this.Height += y;
                    break;
            }
            #endregion


        }

        public void UndoTransform(double scaleX, double scaleY)
        {
            // Width and Height are left unchanged; only the render scale, the position and _bound
            // change. Example: Width 200 and scale 2 give offset (200 / 2) × (1 − 2) / 2 = −50,
            // and subtracting it moves left by +50.
            double offsetx = this.Width / scaleX * (1 - scaleX) / 2;
            double offsety = this.Height / scaleY * (1 - scaleY) / 2;

            ScaleTransform scale = (ScaleTransform)this.richTextBox.RenderTransform;
            scale.ScaleX *= scaleX;
            scale = (ScaleTransform)this.richTextBox.RenderTransform;
            scale.ScaleY *= scaleY;

            if (this.Parent.GetType().Name == StyleConfig.inkCanvas)
            {

                double left = InkCanvas.GetLeft(this) - offsetx;
                double top = InkCanvas.GetTop(this) - offsety;
                this._bound = new Rect(left, top, _bound.Width / scaleX, _bound.Height / scaleY);
                InkCanvas.SetTop(this, top);
                InkCanvas.SetLeft(this, left);
            }
            else if (this.Parent.GetType().Name == StyleConfig.canvasName)
            {

                double left = Canvas.GetLeft(this) - offsetx;
                double top = Canvas.GetTop(this) - offsety;
                this._bound = new Rect(left, top, _bound.Width / scaleX, _bound.Height / scaleY);
                Canvas.SetTop(this, top);
                Canvas.SetLeft(this, left);
            }
        }

        public Rectangle GetRectangle()
        {
            try
            {
                // The rectangle is sized from bound and drawn in the border's default colour at
                // 40% opacity; it is not positioned.
                Rectangle rect = new Rectangle
                {
                    Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F1395A")),
                    StrokeThickness = 1,
                    Width = bound.Width,
                    Height = bound.Height,
                    Opacity = 0.4
                };

                return rect;
            }
            catch (Exception)
            {
                // Any exception, including one from bound on a node with no parent, is swallowed,
                // and null is returned.
                return null;
            }
        }
        #endregion
        public void SetTextOpacity(object obj)
        {
            // The argument must be a boxed double, because the unboxing cast throws for other
            // types. The value is a transparency percentage: 25 gives 0.75 and 100 gives 0.
            double value = Math.Abs((double)obj - 100) / 100;
            this.richTextBox.Opacity = value;
        }
        /// <summary>
        /// 设置阴影
        /// </summary>
        /// <param name="obj"></param>
        public void SetShadowProperty(object obj)
        {
            // The slider's Name chooses which shadow value changes; the direction and opacity
            // mappings are the same as in SetTextShadowStyle.
            Slider slider = obj as Slider;
            DropShadowEffect shaodowEffect = new DropShadowEffect()
            {
                BlurRadius = 0,
                Direction = 90,
                ShadowDepth = 0
            };
            // An existing effect is changed in place; otherwise a fresh effect with zero blur and
            // depth is used.
            if (richTextBox.Effect != null)
            {
                shaodowEffect = this.richTextBox.Effect as DropShadowEffect;
            }
            switch (slider.Name)
            {
                case "sldrDirection":
                    shaodowEffect.Direction = -(slider.Value - 90);
                    break;
                case "sldrShadowSize":
                    shaodowEffect.BlurRadius = slider.Value;
                    break;
                case "sldrOffset":
                    shaodowEffect.ShadowDepth = slider.Value;
                    break;
                case "sldrShadowOpacity":
                    double value = Math.Abs(slider.Value - 100) / 100;
                    shaodowEffect.Opacity = value;
                    break;
            }
            // A shadow with no blur and no offset is removed rather than stored, so changing only
            // the direction or opacity on a fresh effect leaves no effect.
            if (shaodowEffect.BlurRadius == 0 && shaodowEffect.ShadowDepth == 0)
            {
                this.richTextBox.Effect = null;
                return;
            }
            this.richTextBox.Effect = shaodowEffect;
        }
        /// <summary>
        /// 克隆文本框
        /// </summary>
        /// <param name="textBoxNode"></param>
        /// <param name="isTool"></param>
        /// <returns></returns>
        public TextBoxNode CloneText(TextBoxNode textBoxNode, bool isTool = false)
        {
            // Copies from the argument, not from this instance. A fully initialised node is
            // created and its default blocks are cleared before anything else is copied.
            TextBoxNode node = new TextBoxNode();
            node.richTextBox.Document.Blocks.Clear();
            node.IsEnabled = isTool;
            node.Width = textBoxNode.Width;
            node.Height = textBoxNode.Height;
            node.fontFamily = textBoxNode.fontFamily;
            node.fontSize = textBoxNode.fontSize;
            node.richTextBox.Document.TextAlignment = textBoxNode.richTextBox.Document.TextAlignment;
            node.VerticalAlignment = textBoxNode.VerticalAlignment;
            node.richTextBox.Document.LineHeight = textBoxNode.richTextBox.Document.LineHeight;
            if (!string.IsNullOrEmpty(textBoxNode.strText.Replace("\r\n", "")))
            {
                // Content is moved through the system clipboard, whose previous content is
                // replaced, and the source is left with all its text selected. This runs only when
                // the source holds more than paragraph breaks.
                textBoxNode.richTextBox.SelectAll();
                textBoxNode.richTextBox.Copy();
                node.richTextBox.Paste();
            }
            // The same Effect object is assigned to both rich text boxes; it is not copied.
            node.richTextBox.Effect = textBoxNode.richTextBox.Effect;
            node.isModel = textBoxNode.isModel;
            if (!string.IsNullOrEmpty(textBoxNode.m_template))
                node.tbWatermark.Text = Application.Current.FindResource(textBoxNode.m_template).ToString();
            node.m_template = textBoxNode.m_template;
            node.tbWatermark.FontSize = textBoxNode.fontSize;
            node.tbWatermark.Foreground = textBoxNode.Foreground;
            node.tbWatermark.FontFamily = textBoxNode.FontFamily;
            node.tbWatermark.Visibility = Visibility.Collapsed;
            // The watermark starts hidden and is shown, with the border, only for an empty source
            // in model mode.
            if (string.IsNullOrEmpty(textBoxNode.strText.Replace("\r\n", "")) && textBoxNode.isModel)
            {
                node.tbWatermark.Visibility = Visibility.Visible;
                node.textBorder.Visibility = Visibility.Visible;
            }

            double left = 0;
            double top = 0;

            // The position is taken from InkCanvas attached properties, and the clone gets the
            // same InkCanvas Left and Top.
            left = InkCanvas.GetLeft(textBoxNode);
            top = InkCanvas.GetTop(textBoxNode);

            InkCanvas.SetLeft(node, left);
            InkCanvas.SetTop(node, top);
            return node;
        }
    }
}

/*
 * Hosts the formula input window: an editor where the user builds an equation, a panel ("often")
 * of eight slots of saved formulas, and the code that moves formulas between them. Saving walks
 * the editor's equation tree in GetJsonData into a JSON array of command objects, appends it to
 * the current slot in jo_equationdata and writes that slot to a text file, while ReadEquationdata
 * reads all eight files back at startup. InitFormulas and InsertContent replay those command
 * objects through the editor's command handlers to rebuild each saved formula as a read-only
 * editor in the panel. Double-clicking a saved formula loads it into the main editor, or with the
 * right button held deletes it, and the send button either inserts a new FormulasNode into the
 * current page or updates the node being edited. CommonVariable.saveindex picks the slot for every
 * save, delete and panel lookup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using SymeRo.DrawViewFormulas;
using SymeRo.CustomCommand;
using DrawView_CommonLib;
using DrawView_UIResource;
using SymeRo.DrawViewPage;
using SymeRo.TeachingModel;
using Newtonsoft.Json.Linq;

namespace SymeRo.MathFormulas
{
    /// <summary>
    ///三个入口按钮->FormulaMain
    ///->CommandUI命令->HandleToolbarCommand
    /// </summary>
    public partial class FormulasMain : Window
    {
        /// <summary>
        /// One JArray per saved-formula slot, indexed by CommonVariable.saveindex (0 to 7).
        /// ReadEquationdata adds the entries in slot order, so a slot's list index is its file
        /// number minus one and its spN panel number minus one; each element of a slot is itself a
        /// JArray holding one formula's command objects.
        /// </summary>
        public List<JArray> jo_equationdata = new List<JArray>();
        public List<List<EquationData>> equationdata = new List<List<EquationData>>();

        /// <summary>
        /// Shared JavaScriptSerializer, used only by JSONStringToList.
        /// </summary>
        JavaScriptSerializer Serializer = new JavaScriptSerializer();

        /// <summary>
        /// True while the window edits a formula that already sits on a page, which SetEditStr sets
        /// when it receives an equation; Button_Click then writes back to mformulas instead of
        /// creating a new node.
        /// </summary>
        bool IsEdit = false;
        /// <summary>
        /// Setting this also makes the value the active child of the editor's root, without
        /// clearing childEquations as SetEditStr does.
        /// </summary>
        public EquationBase EditStr
        {
            get { return editstr; }
            set
            {
                this.editstr = value;
                editor.equationRoot.ActiveChild = this.editstr;
            }
        }

        /// <summary>
        /// The page node whose formula is being edited; Button_Click reads it only when IsEdit is
        /// true, and SetEditStr replaces it only when it receives an equation.
        /// </summary>
        private FormulasNode mformulas = null;
        /// <summary>
        /// Tracks whether the saved-formula panel is shown; BtnMode_Click flips it and resizes the
        /// window to match.
        /// </summary>
        bool IsModeShow = false;
        EquationBase editstr;
        public FormulasMain()
        {
            InitializeComponent();

            ButtonPanel buttonPanel = new ButtonPanel(2, 0);

            this.Loaded += FormulasMain_Loaded;         //加载
            // A double-click anywhere in the saved-formula panel reaches Often_MouseDoubleClick,
            // which works out from the event source which formula was hit.
            this.often.MouseDoubleClick += Often_MouseDoubleClick; //加载新的公式
            // Runs after InitializeComponent because InitFormulas adds each saved formula to the
            // often panel, which must already exist.
            this.ReadEquationdata();
        }

        /// <summary>
        /// Maps a double-click on a saved formula back to the EditorControl that InitFormulas
        /// placed inside a ScrollViewer, then either deletes that formula (right button held) or
        /// loads its equation into the main editor for further editing.
        /// </summary>
        private void Often_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //重新编辑
            try
            {
                EditorControl m_editor = null;
                ScrollViewer m_scroll = null;
                try
                {
                    // The click can land on the viewer's ScrollContentPresenter or on the
                    // ScrollViewer itself; in the first case the presenter's ScrollOwner leads
                    // back to the viewer.
                    if (e.OriginalSource is ScrollContentPresenter)
                        m_scroll = (e.OriginalSource as ScrollContentPresenter).ScrollOwner as ScrollViewer;
                    else
                        m_scroll = (e.OriginalSource as ScrollViewer);
                    // If the source was neither, m_scroll is null and this line throws, sending
                    // control to the catch below.
                    m_editor = (m_scroll.Content as EditorControl);
                }
                catch
                {
                    // The fallback accepts only a source whose runtime type name is exactly
                    // ScrollViewer; any other source ends the handler with nothing changed.
                    if (e.OriginalSource.GetType().Name != "ScrollViewer")
                        return;
                    else
                        m_editor = ((e.OriginalSource as ScrollViewer).Content as EditorControl);
                }

                //对公式子表达式进行赋值
                EquationBase equation = (RowContainer)m_editor.equationRoot.ActiveChild;
                // The equation is read before this check; the cast needs the saved editor's active
                // child to be a RowContainer, and any failure is swallowed by the outer catch. A
                // right button held during the double-click means delete: the entry leaves the
                // panel and jo_equationdata, and the slot file is rewritten at once.
                if (e.RightButton == MouseButtonState.Pressed)
                {
                    delStackPanel(m_scroll);
                    SaveEquationdata();
                    return;//del
                }
                // Loading replaces the main editor's content with this one equation object: it
                // becomes both the active child and the only entry in childEquations.
                editor.equationRoot.ActiveChild = equation;
                editor.equationRoot.childEquations.Clear();
                editor.equationRoot.childEquations.Add(equation);
                editor.AdjustView();
                // ConsumeKey(Key.Right) is the same closing step SetEditStr and Button_Click take
                // after changing the root's content.
                editor.equationRoot.ConsumeKey(Key.Right);//更新数据
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Each formula occupies two consecutive children in its spN panel, starting at the
        /// ScrollViewer, so both are removed and index / 2 is the formula's position in
        /// jo_equationdata; for example the third formula starts at child 4 and is entry 2.
        /// </summary>
        public void delStackPanel(ScrollViewer m_scroll)
        {
            int index = 0;
            // saveindex is 0-based while the panels are named sp1 to sp8, hence the + 1.
            switch (CommonVariable.saveindex + 1)
            {
                case 1:
                    index = often.sp1.Children.IndexOf(m_scroll);
                    often.sp1.Children.RemoveRange(index, 2);
                    break;
                case 2:
                    index = often.sp2.Children.IndexOf(m_scroll);
                    often.sp2.Children.RemoveRange(index, 2);
                    break;
                case 3:
                    index = often.sp3.Children.IndexOf(m_scroll);
                    often.sp3.Children.RemoveRange(index, 2);
                    break;
                case 4:
                    index = often.sp4.Children.IndexOf(m_scroll);
                    often.sp4.Children.RemoveRange(index, 2);
                    break;
                case 5:
                    index = often.sp5.Children.IndexOf(m_scroll);
                    often.sp5.Children.RemoveRange(index, 2);
                    break;
                case 6:
                    index = often.sp6.Children.IndexOf(m_scroll);
                    often.sp6.Children.RemoveRange(index, 2);
                    break;
                case 7:
                    index = often.sp7.Children.IndexOf(m_scroll);
                    often.sp7.Children.RemoveRange(index, 2);
                    break;
                case 8:
                    index = often.sp8.Children.IndexOf(m_scroll);
                    often.sp8.Children.RemoveRange(index, 2);
                    break;
            }
            // The JSON entry is removed only in memory; the caller must call SaveEquationdata to
            // write the change to the slot file, as Often_MouseDoubleClick does.
            jo_equationdata[CommonVariable.saveindex].RemoveAt(index / 2);
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormulasMain_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 处理CommandUI命令
        /// </summary>
        /// <param name="commandDetails"></param>
        public void HandleToolBarCommand(CommandDetails commandDetails)
        {
            // Toolbar commands go straight to the main editor, which acts on them.
            editor.HandleUserCommand(commandDetails);
        }

        /// <summary>
        /// 关闭公式输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // Hiding rather than closing keeps this window, its editor content and its loaded
            // slots alive for the next time it is shown.
            this.Hide();
        }

        private void scrollViwer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Scrolling changes which part of the editor is visible, so the editor is asked to
            // redraw.
            editor.InvalidateVisual();
        }

        /// <summary>
        /// 窗体移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove may only be called while the left button is down, so other buttons are
            // ignored.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Any key press moves focus to the editor, so typing reaches the formula even after
            // clicking elsewhere in the window.
            if (!editor.IsFocused)
            {
                editor.Focus();
            }
        }

        private void Window_TextInput(object sender, TextCompositionEventArgs e)
        {
            // When the editor lacks focus the text is also passed to it directly, so the character
            // typed while focus was elsewhere still reaches the formula; once the editor has focus
            // this handler does nothing.
            if (!editor.IsFocused)
            {
                editor.Focus();
                editor.ConsumeText(e.Text);
            }
        }

        /// <summary>
        /// 发送当前输入的公式到绘图界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // IsEdit decides between updating the FormulasNode given to SetEditStr and inserting a
            // new node into the page.
            if (IsEdit)
            {
                //更改公式大小
                mformulas.editor.equationRoot.ActiveChild = editor.equationRoot.ActiveChild;
                EquationBase eq = (RowContainer)editor.equationRoot.ActiveChild;
                mformulas.RefreshSize(eq);
                editor.equationRoot.ConsumeKey(Key.Right);//更新数据
                this.Hide();
            }
            else
            {
                // For a new formula the node is built from the editor's active child, which must
                // be a RowContainer for the cast to pass.
                EquationBase eq = (RowContainer)editor.equationRoot.ActiveChild;
                FormulasNode formulas = new FormulasNode(eq);
                // In Edit mode the node goes into the cache layer of the current page; in any
                // other mode it goes into the current page of the full-screen teaching view.
                if (PageManager.GetInstance().curPageNode.curPageMode == EnumPageMode.Edit)
                    PageManager.GetInstance().curPageNode.cacheLayer.Children.Add(formulas);
                else
                    FullScreenManager.GetInstance().teachingPageNode.curPageNode.cacheLayer.Children.Add(formulas);

                editor.equationRoot.ConsumeKey(Key.Right);//更新数据
                this.Hide();
            }
        }

        /// <summary>
        /// 外部调用字符串
        /// </summary>
        /// <param name="eb"></param>
        /// <param name="formulas"></param>
        public void SetEditStr(EquationBase eb = null, FormulasNode formulas = null)
        {
            // Called without an equation, as BtnClear_Click does, it starts a blank formula and
            // leaves edit mode; with one it loads that equation and remembers the node so
            // Button_Click writes back to it. mformulas keeps its old value in the blank case;
            // Button_Click reads it only when IsEdit is true.
            if (eb == null)
            {
                editor.equationRoot.ActiveChild = new RowContainer(editor.equationRoot); ;
                IsEdit = false;
            }
            else
            {
                editor.equationRoot.ActiveChild = eb;
                editor.equationRoot.childEquations.Clear();
                editor.equationRoot.childEquations.Add(eb);
                IsEdit = true;
                mformulas = formulas;
            }
            // These steps run in both branches and make the editor editable and focused;
            // InitFormulas sets the opposite values on the read-only copies in the panel.
            editor.IsEdit = true;
            editor.AdjustView();
            editor.Focus();
            editor.IsEnabled = true;
            editor.ShowOverbar(true);
            editor.equationRoot.ConsumeKey(Key.Right);//更新数据
        }

        /// <summary>
        /// 记录公式的数据，以待下次加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            List<String> data = new List<string>();
            var equation = editor.equationRoot;
            // The whole formula is serialized starting from the root's active child.
            EquationBase ba = equation.ActiveChild;
            //保存数据json转string
            string m_EquationData = GetJsonData(ba, true);
            // GetJsonData returns a comma-terminated object such as {"Type":"Text","Text":"x"},
            // when the formula is a single text run; that trailing comma is stripped so the
            // bracketed result parses as a JSON array.
            if (m_EquationData.Length > 0)
            {
                if (m_EquationData.LastIndexOf(',') == (m_EquationData.Length - 1))
                {
                    m_EquationData = m_EquationData.Substring(0, m_EquationData.Length - 1);
                }
            }
            // The wrapped text is one formula, e.g. [{"Type":"Text","Text":"x"}]. It is parsed
            // before the slot list changes, so text that does not parse leaves the slot and its
            // file untouched.
            m_EquationData = "[" + m_EquationData + "]";
            // The formula is appended to the current slot; SaveEquationdata then rewrites that
            // slot's file, and InitFormulas adds the matching read-only entry to that slot's
            // panel.
            jo_equationdata[CommonVariable.saveindex].Add(JArray.Parse(m_EquationData));
            //保存数据
            SaveEquationdata();
            //生成方法
            InitFormulas(m_EquationData, CommonVariable.saveindex);
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public void ReadEquationdata()
        {
            try
            {
                // Loads all eight slots. For slot n (1 to 8) it reads s_TempFilePath +
                // "stackpanelData" + n + ".txt", creating an empty file first if none exists, so
                // later saves and reads find a file.
                for (int index = 0; index < 8; index++)
                {
                    string writeFilePath = CommonVariable.s_TempFilePath + @"stackpanelData" + (index + 1) + ".txt";
                    if (!System.IO.File.Exists(writeFilePath))
                    {
                        // Dispose closes the handle that File.Create opens, so ReadAllText can
                        // open the file straight after.
                        System.IO.File.Create(writeFilePath).Dispose();
                    }
                    string content = System.IO.File.ReadAllText(writeFilePath);
                    // A placeholder JArray is added for every slot before its content is checked,
                    // so an empty file still yields an entry and slot indexes stay in step with
                    // saveindex.
                    jo_equationdata.Add(new JArray());

                    if (string.IsNullOrEmpty(content)) { }
                    else
                    {
                        // A non-empty file replaces the placeholder; each element must be a JArray
                        // (one formula) because the foreach casts it, and each one is rebuilt in
                        // this slot's panel.
                        jo_equationdata[index] = JArray.Parse(content);
                        foreach (JArray s in jo_equationdata[index])
                        {
                            string info = s.ToString();
                            InitFormulas(info, index);
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public void SaveEquationdata()
        {
            try
            {
                // Writes only the slot chosen by CommonVariable.saveindex, so callers must leave
                // saveindex on the slot they changed. Errors are caught and discarded by the
                // surrounding catch.
                string writeFilePath = CommonVariable.s_TempFilePath + @"stackpanelData" + (CommonVariable.saveindex + 1) + ".txt";
                if (!System.IO.File.Exists(writeFilePath))
                {
                    System.IO.File.Create(writeFilePath).Dispose();
                }
                // jsonr is the compact JSON of the whole slot array and is the text that ends up
                // in the file; ReadEquationdata parses it back with JArray.Parse.
                string jsonr = Newtonsoft.Json.JsonConvert.SerializeObject(jo_equationdata[CommonVariable.saveindex]);
                Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
                System.IO.TextReader tr = new System.IO.StringReader(jsonr);
                Newtonsoft.Json.JsonTextReader jtr = new Newtonsoft.Json.JsonTextReader(tr);
                // The string is read back through a JsonSerializer, and the file is written only
                // if that yields a non-null value.
                var parsed = serializer.Deserialize(jtr);
                if (parsed != null)
                {
                    using (System.IO.StringWriter textWriter = new System.IO.StringWriter())
                    {
                        Newtonsoft.Json.JsonTextWriter jsonWriter = new Newtonsoft.Json.JsonTextWriter(textWriter)
                        {
                            Formatting = Newtonsoft.Json.Formatting.Indented,
                            Indentation = 4,
                            IndentChar = ' ',
                        };
                        serializer.Serialize(jsonWriter, parsed);
                        System.IO.File.WriteAllText(writeFilePath, jsonr);
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 生成公式
        /// </summary>
        /// <param name="info"></param>
        public void InitFormulas(string info, int index)
        {
            // Rebuilds saved formulas from a JSON command list into a fresh EditorControl by
            // replaying each command through the editor, then puts that editor in the panel of
            // slot index. A nested JArray goes to a recursive call, which builds its own editor
            // and so becomes a separate panel entry.
            EditorControl editor = new EditorControl();
            // info must be JSON array text, since JArray.Parse throws otherwise, and each item
            // must be an array or an object because it is cast to JContainer.
            JArray items = JArray.Parse(info);
            foreach (var item in items)
            {
                JContainer jtoken = (JContainer)item;
                if (jtoken is JArray)
                {
                    InitFormulas(jtoken.ToString(), index);
                }
                else
                {
                    JObject commandObject = (JObject)jtoken;
                    // Every object needs a Type that names a CommandType member; Enum.Parse throws
                    // for any other name and the exception propagates to the caller.
                    string type = commandObject["Type"].ToString();
                    CommandType commandType = (CommandType)Enum.Parse(typeof(CommandType), type);
                    CommandDetails commandDetails = new CommandDetails();
                    JArray contentParts = null;
                    switch (commandType)
                    {
                        #region switch case
                        case CommandType.None:
                            break;
                        case CommandType.Text:
                            // Text goes to the editor's ConsumeText, the same call
                            // Window_TextInput uses for typed characters.
                            editor.ConsumeText(commandObject["Text"].ToString()); break;
                        case CommandType.ShowBox:
                            break;
                        case CommandType.HideBox:
                            break;
                        // Each structured case follows one pattern: GetBaseHandle creates the
                        // element from a CommandDetails and returns it, InsertContent fills its
                        // inner rows from the Content JSON string, CalculateSize updates its size,
                        // and MoveToEnd runs on the row holding it before the next command is
                        // read.
                        case CommandType.SquareRoot:
                            commandDetails.CommandType = CommandType.SquareRoot;
                            EquationBase squareRoot = editor.GetBaseHandle(commandDetails);
                            InsertContent(commandObject["Content"].ToString(), (squareRoot as SquareRoot).insideEquation);
                            squareRoot.CalculateSize();
                            (squareRoot.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.nRoot:
                            commandDetails.CommandType = CommandType.nRoot;
                            EquationBase nthRoot = editor.GetBaseHandle(commandDetails);
                            // For an nth root, Content parses to an array whose first part fills
                            // insideEquation and whose second fills nthRootEquation.
                            contentParts = JArray.Parse(commandObject["Content"].ToString());
                            InsertContent(contentParts[0].ToString(), (nthRoot as nRoot).insideEquation);
                            InsertContent(contentParts[1].ToString(), (nthRoot as nRoot).nthRootEquation);
                            nthRoot.CalculateSize();
                            (nthRoot.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        // The three fraction styles share one case: Content holds two parts, top
                        // first, and the cast picks the class that matches commandType.
                        case CommandType.DivRegular:
                        case CommandType.DivSlanted:
                        case CommandType.DivTopBottom:
                            commandDetails.CommandType = commandType;
                            EquationBase division = editor.GetBaseHandle(commandDetails);
                            contentParts = JArray.Parse(commandObject["Content"].ToString());
                            if (commandType == CommandType.DivTopBottom)
                            {
                                InsertContent(contentParts[0].ToString(), (division as DivTopBottom).topEquation);
                                InsertContent(contentParts[1].ToString(), (division as DivTopBottom).bottomEquation);
                            }
                            else if (commandType == CommandType.DivSlanted)
                            {
                                InsertContent(contentParts[0].ToString(), (division as DivSlanted).topEquation);
                                InsertContent(contentParts[1].ToString(), (division as DivSlanted).bottomEquation);
                            }
                            else
                            {
                                InsertContent(contentParts[0].ToString(), (division as DivRegular).topEquation);
                                InsertContent(contentParts[1].ToString(), (division as DivRegular).bottomEquation);
                            }
                            division.CalculateSize();
                            (division.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.DivHorizontal:
                            break;
                        case CommandType.LeftBracket:
                            commandDetails.CommandType = CommandType.LeftBracket;
                            // A saved LeftBracket is always rebuilt with a curly sign, because
                            // GetJsonData writes no bracket kind for it.
                            commandDetails.CommandParam = BracketSignType.LeftCurly;
                            EquationBase leftBracket = editor.GetBaseHandle(commandDetails);
                            InsertContent(commandObject["Content"].ToString(), (leftBracket as LeftBracket).insideEq);
                            leftBracket.CalculateSize();
                            (leftBracket.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.RightBracket:
                            break;
                        // The paired bracket kinds are told apart only by command type:
                        // LeftRightBracket gets bars, LeftRightBracket1 round and
                        // LeftRightBracket2 square.
                        case CommandType.LeftRightBracket:
                            commandDetails.CommandType = CommandType.LeftRightBracket;
                            commandDetails.CommandParam = new BracketSignType[] { BracketSignType.LeftBar, BracketSignType.RightBar };
                            EquationBase barBracket = editor.GetBaseHandle(commandDetails);
                            InsertContent(commandObject["Content"].ToString(), (barBracket as LeftRightBracket).insideEq);
                            barBracket.CalculateSize();
                            (barBracket.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.LeftRightBracket1:
                            commandDetails.CommandType = CommandType.LeftRightBracket1;
                            commandDetails.CommandParam = new BracketSignType[] { BracketSignType.LeftRound, BracketSignType.RightRound };
                            EquationBase roundBracket = editor.GetBaseHandle(commandDetails);
                            InsertContent(commandObject["Content"].ToString(), (roundBracket as LeftRightBracket1).insideEq);
                            roundBracket.CalculateSize();
                            (roundBracket.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.LeftRightBracket2:
                            commandDetails.CommandType = CommandType.LeftRightBracket2;
                            commandDetails.CommandParam = new BracketSignType[] { BracketSignType.LeftSquare, BracketSignType.RightSquare };
                            EquationBase squareBracket = editor.GetBaseHandle(commandDetails);
                            InsertContent(commandObject["Content"].ToString(), (squareBracket as LeftRightBracket2).insideEq);
                            squareBracket.CalculateSize();
                            (squareBracket.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        // LeftRightBracket3 and LeftRightBracket4 both rebuild as a curly
                        // LeftRightBracket3; GetJsonData already writes kind 4 under the name
                        // LeftRightBracket3.
                        case CommandType.LeftRightBracket3:
                        case CommandType.LeftRightBracket4:
                            commandDetails.CommandType = CommandType.LeftRightBracket3;
                            commandDetails.CommandParam = new BracketSignType[] { BracketSignType.LeftCurly, BracketSignType.RightCurly };
                            EquationBase curlyBracket = editor.GetBaseHandle(commandDetails);
                            InsertContent(commandObject["Content"].ToString(), (curlyBracket as LeftRightBracket3).insideEq);
                            curlyBracket.CalculateSize();
                            (curlyBracket.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        // Scripts are attached at Position.Right; Sub and Super take one content
                        // row, and SubAndSuper takes two with the subscript first.
                        case CommandType.Sub:
                            commandDetails.CommandType = CommandType.Sub;
                            commandDetails.CommandParam = Position.Right;
                            EquationBase subScript = editor.GetBaseHandle(commandDetails);
                            InsertContent(commandObject["Content"].ToString(), (subScript as Sub).rowContainer);
                            subScript.CalculateSize();
                            (subScript.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.Super:
                            commandDetails.CommandType = CommandType.Super;
                            commandDetails.CommandParam = Position.Right;
                            EquationBase superScript = editor.GetBaseHandle(commandDetails);
                            InsertContent(commandObject["Content"].ToString(), (superScript as SubSuperBase).rowContainer);
                            superScript.CalculateSize();
                            (superScript.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.SubAndSuper:
                            commandDetails.CommandType = CommandType.SubAndSuper;
                            commandDetails.CommandParam = Position.Right;
                            EquationBase subAndSuper = editor.GetBaseHandle(commandDetails);
                            contentParts = JArray.Parse(commandObject["Content"].ToString());
                            InsertContent(contentParts[0].ToString(), (subAndSuper as SubAndSuper).subEquation);
                            InsertContent(contentParts[1].ToString(), (subAndSuper as SubAndSuper).superEquation);
                            subAndSuper.CalculateSize();
                            (subAndSuper.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        // Without a Sign field the symbol defaults to Integral; when present it
                        // must name a SignCompositeSymbol member, and GetJsonData writes it from
                        // the element's sign Symbol.
                        case CommandType.SignComposite:
                            commandDetails.CommandType = CommandType.SignComposite;
                            SignCompositeSymbol sign = SignCompositeSymbol.Integral;
                            if (commandObject["Sign"] != null)
                                sign = (SignCompositeSymbol)Enum.Parse(typeof(SignCompositeSymbol), commandObject["Sign"].ToString());
                            commandDetails.CommandParam = new object[] { Position.None, sign };
                            EquationBase signSimple = editor.GetBaseHandle(commandDetails);
                            InsertContent(commandObject["Content"].ToString(), (signSimple as SignSimple).mainEquation);
                            signSimple.CalculateSize();
                            (signSimple.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        // SignSubSuper and SignBottomTop are both issued as SignComposite
                        // commands, and the Position in CommandParam picks the layout; here the
                        // content parts go main, super, sub.
                        case CommandType.SignSubSuper:
                            commandDetails.CommandType = CommandType.SignComposite;
                            SignCompositeSymbol sign1 = SignCompositeSymbol.Integral;
                            if (commandObject["Sign"] != null)
                                sign1 = (SignCompositeSymbol)Enum.Parse(typeof(SignCompositeSymbol), commandObject["Sign"].ToString());
                            commandDetails.CommandParam = new object[] { Position.SubSuper, sign1 };
                            EquationBase signSubSuper = editor.GetBaseHandle(commandDetails);
                            contentParts = JArray.Parse(commandObject["Content"].ToString());
                            InsertContent(contentParts[0].ToString(), (signSubSuper as SignSubSuper).mainEquation);
                            InsertContent(contentParts[1].ToString(), (signSubSuper as SignSubSuper).superEquation);
                            InsertContent(contentParts[2].ToString(), (signSubSuper as SignSubSuper).subEquation);
                            signSubSuper.CalculateSize();
                            (signSubSuper.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.SignBottomTop:
                            commandDetails.CommandType = CommandType.SignComposite;
                            // Bottom-top signs default to Sum, and their parts go main, top,
                            // bottom.
                            SignCompositeSymbol sign2 = SignCompositeSymbol.Sum;
                            if (commandObject["Sign"] != null)
                                sign2 = (SignCompositeSymbol)Enum.Parse(typeof(SignCompositeSymbol), commandObject["Sign"].ToString());
                            commandDetails.CommandParam = new object[] { Position.BottomTop, sign2 };
                            EquationBase signBottomTop = editor.GetBaseHandle(commandDetails);
                            contentParts = JArray.Parse(commandObject["Content"].ToString());
                            InsertContent(contentParts[0].ToString(), (signBottomTop as SignBottomTop).mainEquation);
                            InsertContent(contentParts[1].ToString(), (signBottomTop as SignBottomTop).topEquation);
                            InsertContent(contentParts[2].ToString(), (signBottomTop as SignBottomTop).bottomEquation);
                            signBottomTop.CalculateSize();
                            (signBottomTop.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.del:
                            break;
                            #endregion
                    }
                }
            }
            // The rebuilt editor is made display-only: disabled, without an overbar and not in
            // edit mode, the reverse of what SetEditStr sets.
            editor.IsEnabled = false;
            editor.ShowOverbar(false);
            editor.IsEdit = false;
            // The viewer is sized to the formula height plus 15; Often_MouseDoubleClick later
            // finds this editor through the viewer's Content.
            ScrollViewer scroll = new ScrollViewer() { Focusable = true, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Height = editor.equationRoot.Height + 15 };
            scroll.Content = editor;
            // AddChildren places the viewer in the panel for slot index.
            often.AddChildren(scroll, index);
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="json">json</param>
        /// <param name="_rowcontainer">插入的容器</param>
        public void InsertContent(string json, RowContainer _rowcontainer)
        {
            // Fills an existing row container from a Content string. Text that is not a valid
            // array, such as comma-separated objects {..},{..}, is tried again wrapped in
            // brackets.
            JArray items = null;
            try
            { items = JArray.Parse(json); }
            catch
            {
                items = JArray.Parse("[" + json + "]");
            }
            // If the first element is itself an array, items narrows to that first inner array;
            // for example [[a,b]] becomes [a,b]. An empty array has no First, so GetType throws
            // here.
            if (items.First.GetType().Name == "JArray")
                items = (JArray)items.First;
            foreach (var item in items)
            {
                JContainer jtoken = (JContainer)item;
                if (jtoken is JArray)
                {
                    // Unlike in InitFormulas, nested arrays recurse into the same row container,
                    // so their content joins this row instead of starting a new editor.
                    InsertContent(jtoken.ToString(), _rowcontainer);
                }
                else
                {
                    JObject commandObject = (JObject)jtoken;
                    // Type must name a CommandType member, as in InitFormulas.
                    string type = commandObject["Type"].ToString();
                    CommandType commandType = (CommandType)Enum.Parse(typeof(CommandType), type);
                    CommandDetails commandDetails = new CommandDetails();
                    JArray contentParts = null;
                    switch (commandType)
                    {
                        #region switch case
                        case CommandType.None:
                            break;
                        case CommandType.Text:
                            // Text goes into the row's ConsumeText, and the row's size is
                            // recalculated at once.
                            _rowcontainer.ConsumeText(commandObject["Text"].ToString());
                            _rowcontainer.CalculateSize();
                            break;
                        case CommandType.ShowBox:
                            break;
                        case CommandType.HideBox:
                            break;
                        case CommandType.SquareRoot:
                            commandDetails.CommandType = CommandType.SquareRoot;
                            // GetExecute builds the element inside this row container instead of
                            // at the main editor, which lets structures nest to any depth through
                            // the recursive InsertContent calls.
                            EquationBase squareRoot = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            InsertContent(commandObject["Content"].ToString(), (squareRoot as SquareRoot).insideEquation);
                            squareRoot.CalculateSize();
                            (squareRoot.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.nRoot:
                            commandDetails.CommandType = CommandType.nRoot;
                            EquationBase nthRoot = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            // Same part order as InitFormulas: insideEquation first,
                            // nthRootEquation second.
                            contentParts = JArray.Parse(commandObject["Content"].ToString());
                            InsertContent(contentParts[0].ToString(), (nthRoot as nRoot).insideEquation);
                            InsertContent(contentParts[1].ToString(), (nthRoot as nRoot).nthRootEquation);
                            nthRoot.CalculateSize();
                            (nthRoot.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.DivRegular:
                        case CommandType.DivSlanted:
                        case CommandType.DivTopBottom:
                            commandDetails.CommandType = commandType;
                            EquationBase division = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            contentParts = JArray.Parse(commandObject["Content"].ToString());
                            if (commandType == CommandType.DivTopBottom)
                            {
                                InsertContent(contentParts[0].ToString(), (division as DivTopBottom).topEquation);
                                InsertContent(contentParts[1].ToString(), (division as DivTopBottom).bottomEquation);
                            }
                            else if (commandType == CommandType.DivSlanted)
                            {
                                InsertContent(contentParts[0].ToString(), (division as DivSlanted).topEquation);
                                InsertContent(contentParts[1].ToString(), (division as DivSlanted).bottomEquation);
                            }
                            else
                            {
                                InsertContent(contentParts[0].ToString(), (division as DivRegular).topEquation);
                                InsertContent(contentParts[1].ToString(), (division as DivRegular).bottomEquation);
                            }
                            division.CalculateSize();
                            (division.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.DivHorizontal:
                            break;
                        case CommandType.LeftBracket:
                            commandDetails.CommandType = CommandType.LeftBracket;
                            // Rebuilt with a curly sign here too, matching InitFormulas.
                            commandDetails.CommandParam = BracketSignType.LeftCurly;
                            EquationBase leftBracket = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            InsertContent(commandObject["Content"].ToString(), (leftBracket as LeftBracket).insideEq);
                            leftBracket.CalculateSize();
                            (leftBracket.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.RightBracket:
                            break;
                        case CommandType.LeftRightBracket:
                            commandDetails.CommandType = CommandType.LeftRightBracket;
                            commandDetails.CommandParam = new BracketSignType[] { BracketSignType.LeftBar, BracketSignType.RightBar };
                            EquationBase barBracket = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            InsertContent(commandObject["Content"].ToString(), (barBracket as LeftRightBracket).insideEq);
                            barBracket.CalculateSize();
                            (barBracket.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.LeftRightBracket1:
                            commandDetails.CommandType = CommandType.LeftRightBracket1;
                            commandDetails.CommandParam = new BracketSignType[] { BracketSignType.LeftRound, BracketSignType.RightRound };
                            EquationBase roundBracket = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            InsertContent(commandObject["Content"].ToString(), (roundBracket as LeftRightBracket1).insideEq);
                            roundBracket.CalculateSize();
                            (roundBracket.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.LeftRightBracket2:
                            commandDetails.CommandType = CommandType.LeftRightBracket2;
                            commandDetails.CommandParam = new BracketSignType[] { BracketSignType.LeftSquare, BracketSignType.RightSquare };
                            EquationBase squareBracket = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            InsertContent(commandObject["Content"].ToString(), (squareBracket as LeftRightBracket2).insideEq);
                            squareBracket.CalculateSize();
                            (squareBracket.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.LeftRightBracket3:
                        case CommandType.LeftRightBracket4:
                            // Kind 4 is folded into kind 3 here as well.
                            commandDetails.CommandType = CommandType.LeftRightBracket3;
                            commandDetails.CommandParam = new BracketSignType[] { BracketSignType.LeftCurly, BracketSignType.RightCurly };
                            EquationBase curlyBracket = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            InsertContent(commandObject["Content"].ToString(), (curlyBracket as LeftRightBracket3).insideEq);
                            curlyBracket.CalculateSize();
                            (curlyBracket.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.Sub:
                            commandDetails.CommandType = CommandType.Sub;
                            commandDetails.CommandParam = Position.Right;
                            EquationBase subScript = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            InsertContent(commandObject["Content"].ToString(), (subScript as Sub).rowContainer);
                            subScript.CalculateSize();
                            (subScript.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.Super:
                            commandDetails.CommandType = CommandType.Super;
                            commandDetails.CommandParam = Position.Right;
                            EquationBase superScript = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            InsertContent(commandObject["Content"].ToString(), (superScript as SubSuperBase).rowContainer);
                            superScript.CalculateSize();
                            (superScript.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.SubAndSuper:
                            commandDetails.CommandType = CommandType.SubAndSuper;
                            commandDetails.CommandParam = Position.Right;
                            EquationBase subAndSuper = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            contentParts = JArray.Parse(commandObject["Content"].ToString());
                            InsertContent(contentParts[0].ToString(), (subAndSuper as SubAndSuper).subEquation);
                            InsertContent(contentParts[1].ToString(), (subAndSuper as SubAndSuper).superEquation);
                            subAndSuper.CalculateSize();
                            (subAndSuper.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.SignComposite:
                            commandDetails.CommandType = CommandType.SignComposite;
                            SignCompositeSymbol sign = SignCompositeSymbol.Integral;
                            // Sign defaults mirror InitFormulas: Integral for simple and sub-super
                            // signs, Sum for bottom-top signs.
                            if (commandObject["Sign"] != null)
                                sign = (SignCompositeSymbol)Enum.Parse(typeof(SignCompositeSymbol), commandObject["Sign"].ToString());
                            commandDetails.CommandParam = new object[] { Position.None, sign };
                            EquationBase signSimple = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            InsertContent(commandObject["Content"].ToString(), (signSimple as SignSimple).mainEquation);
                            signSimple.CalculateSize();
                            (signSimple.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.SignSubSuper:
                            commandDetails.CommandType = CommandType.SignComposite;
                            SignCompositeSymbol sign1 = SignCompositeSymbol.Integral;
                            if (commandObject["Sign"] != null)
                                sign1 = (SignCompositeSymbol)Enum.Parse(typeof(SignCompositeSymbol), commandObject["Sign"].ToString());
                            commandDetails.CommandParam = new object[] { Position.SubSuper, sign1 };
                            EquationBase signSubSuper = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            contentParts = JArray.Parse(commandObject["Content"].ToString());
                            InsertContent(contentParts[0].ToString(), (signSubSuper as SignSubSuper).mainEquation);
                            InsertContent(contentParts[1].ToString(), (signSubSuper as SignSubSuper).superEquation);
                            InsertContent(contentParts[2].ToString(), (signSubSuper as SignSubSuper).subEquation);
                            signSubSuper.CalculateSize();
                            (signSubSuper.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.SignBottomTop:
                            commandDetails.CommandType = CommandType.SignComposite;
                            SignCompositeSymbol sign2 = SignCompositeSymbol.Sum;
                            if (commandObject["Sign"] != null)
                                sign2 = (SignCompositeSymbol)Enum.Parse(typeof(SignCompositeSymbol), commandObject["Sign"].ToString());
                            commandDetails.CommandParam = new object[] { Position.BottomTop, sign2 };
                            EquationBase signBottomTop = _rowcontainer.GetExecute(commandDetails.CommandType, commandDetails.CommandParam);
                            contentParts = JArray.Parse(commandObject["Content"].ToString());
                            InsertContent(contentParts[0].ToString(), (signBottomTop as SignBottomTop).mainEquation);
                            InsertContent(contentParts[1].ToString(), (signBottomTop as SignBottomTop).topEquation);
                            InsertContent(contentParts[2].ToString(), (signBottomTop as SignBottomTop).bottomEquation);
                            signBottomTop.CalculateSize();
                            (signBottomTop.ParentEquation as EquationRow).MoveToEnd();
                            break;
                        case CommandType.del:
                            break;
                            #endregion
                    }
                }
            }
        }

        /// <summary>
        /// json转类
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="JsonStr"></param>
        /// <returns></returns>
        public List<T> JSONStringToList<T>(string JsonStr)
        {
            // Deserializes a JSON array into a List<T> with the shared JavaScriptSerializer.
            return Serializer.Deserialize<List<T>>(JsonStr);
        }

        /// <summary>
        /// json个体
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public T Deserialize<T>(string json)
        {
            // The instance only supplies its runtime type to DataContractJsonSerializer, so T
            // needs a public parameterless constructor; the json text is read from memory as UTF-8
            // bytes.
            T obj = Activator.CreateInstance<T>();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(json)))
            {
                System.Runtime.Serialization.Json.DataContractJsonSerializer serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(obj.GetType());
                return (T)serializer.ReadObject(ms);
            }
        }

        /// <summary>
        /// 公式转json字符串
        /// </summary>
        /// <param name="ba"></param>
        /// <param name="IsSub"></param>
        /// <returns></returns>
        public string GetJsonData(EquationBase ba, bool IsSub = true)
        {
            // Serializes an equation subtree into the comma-joined command objects that
            // InitFormulas and InsertContent read back. With IsSub true the result has no outer
            // brackets, and with IsSub false it is wrapped in [ ].
            string strData = string.Empty;
            #region whilte
            // First it walks down through containers with exactly one child, following
            // ActiveChild; each node on the way must be an EquationContainer or a TextEquation,
            // and a TextEquation ends the walk.
            while ((ba as EquationContainer).childEquations.Count == 1)
            {
                ba = (ba as EquationContainer).ActiveChild;
                if (ba is TextEquation)
                {
                    // A lone text run is returned at once as a single Text object that keeps its
                    // trailing comma and gets no brackets, whatever IsSub says; BtnSave_Click
                    // strips that comma.
                    string s_Type = CommandType.Text.ToString();
                    string s_Content = (ba as TextEquation).Text.ToString();
                    strData = "{" + "\"Type\":" + "\"" + s_Type + "\"" + ",\"Text\":" + "\"" + s_Content + "\"" + "},";
                    return strData;
                }
                else if ((ba as EquationContainer).childEquations.Count > 1)
                {
                    break;
                }
            }
            #endregion
            String temp = string.Empty;
            // Each child becomes one command object followed by a comma, chosen by its runtime
            // class name, so a subclass with a different name falls to the default case.
            for (int i = 0; i < (ba as EquationContainer).childEquations.Count; i++)
            {
                EquationBase o = (ba as EquationContainer).childEquations[i];
                string s_Type = o.GetType().Name;
                switch (s_Type)
                {
                    #region switch case string
                    // These elements store their serialized inner content, wrapped in brackets, as
                    // a JSON string literal; JsonConvert.ToString adds the quotes and escapes, and
                    // the readers get the plain text back through
                    // commandObject["Content"].ToString().
                    case "SquareRoot":
                    case "DivRegular":
                    case "DivSlanted":
                    case "DivTopBottom":
                    case "LeftBracket":
                    case "nRoot":
                        {
                            // The parts are kept as one array, which InitFormulas parses for the
                            // two parts of a fraction or nth root.
                            string s_Content = GetJsonData(o, true);
                            temp = temp + "{" + "\"Type\":" + "\"" + s_Type + "\"" + ",\"Content\":" + Newtonsoft.Json.JsonConvert.ToString("[" + s_Content + "]") + "},";
                        }
                        break;
                    case "TextEquation":
                        s_Type = CommandType.Text.ToString();
                        string s_Text = (o as TextEquation).Text.ToString();
                        // Text children are written as a Text object with the text placed between
                        // quotes as it stands.
                        temp = temp + "{" + "\"Type\":" + "\"" + s_Type + "\"" + ",\"Text\":" + "\"" + s_Text + "\"" + "},";
                        break;
                    case "LeftRightBracket":
                    case "LeftRightBracket1":
                    case "LeftRightBracket2":
                    case "LeftRightBracket3":
                    case "LeftRightBracket4":
                        {
                            // Kind 4 is saved under the name LeftRightBracket3, so it reloads as a
                            // curly pair; the content of bracket pairs is not wrapped in brackets.
                            if (s_Type == "LeftRightBracket4") s_Type = CommandType.LeftRightBracket3.ToString();
                            string s_Content = GetJsonData(o, true);
                            temp = temp + "{" + "\"Type\":" + "\"" + s_Type + "\"" + ",\"Content\":" + Newtonsoft.Json.JsonConvert.ToString(s_Content) + "},";
                        }
                        break;
                    case "SignSimple":
                        {
                            // A simple sign is saved as SignComposite with its Symbol in a Sign
                            // field, which is the field the readers parse.
                            s_Type = CommandType.SignComposite.ToString();
                            string s_Content = GetJsonData(o, true);
                            temp = temp + "{" + "\"Type\":" + "\"" + s_Type + "\"" + ",\"Content\":"
                                + Newtonsoft.Json.JsonConvert.ToString(s_Content) + ",\"Sign\":" + ("\"" + (o as SignSimple).sign.Symbol + "\"") + "},";
                        }
                        break;
                    case "SignSubSuper":
                        {
                            // Sub-super and bottom-top signs keep their own type names and wrap
                            // their parts in brackets, so the readers can index parts 0 to 2.
                            s_Type = CommandType.SignSubSuper.ToString();
                            string s_Content = GetJsonData(o, true);
                            temp = temp + "{" + "\"Type\":" + "\"" + s_Type + "\"" + ",\"Content\":"
                                + Newtonsoft.Json.JsonConvert.ToString("[" + s_Content + "]") + ",\"Sign\":" + ("\"" + (o as SignSubSuper).sumSign.Symbol + "\"") + "},";
                        }
                        break;
                    case "SignBottomTop":
                        {
                            s_Type = CommandType.SignBottomTop.ToString();
                            string s_Content = GetJsonData(o, true);
                            temp = temp + "{" + "\"Type\":" + "\"" + s_Type + "\"" + ",\"Content\":"
                                + Newtonsoft.Json.JsonConvert.ToString("[" + s_Content + "]") + ",\"Sign\":" + ("\"" + (o as SignBottomTop).sign.Symbol + "\"") + "},";
                        }
                        break;
                    case "ScriptsEquation":
                        {
                            // ScriptsEquation keeps its class name as Type, drops the last
                            // character of its content and places the rest between plain quotes.
                            s_Type = (o as EquationBase).GetType().Name;
                            string s_Content = GetJsonData(o, true);
                            if (s_Content.Length > 0)
                                s_Content = s_Content.Substring(0, s_Content.Length - 1);//去掉头尾的中括号符号
                            temp = temp + "{" + "\"Type\":" + "\"" + s_Type + "\"" + ",\"Content\":" + "\"" + s_Content + "\"" + "},";
                        }
                        break;
                    // RightBracket children produce no output.
                    case "RightBracket":
                        break;
                    #endregion
                    default:
                        {
                            // Any other child, such as a nested row, is serialized with IsSub
                            // false, so it comes back bracketed and is appended as it is, with no
                            // comma after it.
                            string s_Content = GetJsonData(o, false);
                            temp = temp + s_Content;
                        }
                        break;
                }
            }
            // The final character, normally the comma after the last object, is removed; for
            // example {..},{..}, becomes {..},{..}.
            if (temp.Length > 0)
                temp = temp.Substring(0, temp.Length - 1);
            if (!IsSub)
                temp = "[" + temp + "]";
            strData = temp;
            return strData;
        }

        /// <summary>
        /// 显示/隐藏模板框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMode_Click(object sender, RoutedEventArgs e)
        {
            // The window width changes by 318 together with the panel; IsModeShow starts false, so
            // the first click shows the panel and widens the window.
            if (IsModeShow)
            {
                this.often.Visibility = Visibility.Collapsed;
                this.Width -= 318;
            }
            else
            {
                this.often.Visibility = Visibility.Visible;
                this.Width += 318;
            }
            IsModeShow = !IsModeShow;
        }

        /// <summary>
        /// 输入区域清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            // Clearing also leaves edit mode, so the next send creates a new node instead of
            // changing the one last edited.
            SetEditStr();//回到初始状态
        }
    }
}

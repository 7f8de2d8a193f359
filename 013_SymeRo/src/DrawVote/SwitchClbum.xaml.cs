/*
 * Imports student rosters from Excel sheets into the Student_Data and Class_Sign tables and edits
 * them per class. A chosen class goes through the cbFonts combo box into the shared
 * DrawView.GetInstance().m_CurClassID. Compile_Click reads that id to fill the users list, which a
 * WinCompileColl window shows; that window's New, Del and Save events change the list and rewrite
 * the class's rows. A workbook at a fixed path in the Documents folder serves as a working file:
 * it is deleted when this window opens, closes or changes class, and on OK it is imported first.
 * The Excel COM objects that SaveToExcel keeps in fields are quit and released before that file is
 * read or deleted.
 */
using SymeRo.TeachingModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SQLite;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SymeRo.DrawVote
{
    /// <summary>
    /// SwitchClbum.xaml 的交互逻辑
    /// </summary>
    public partial class SwitchClbum : Window
    {
        /// <summary>
        /// Name of the class the combo box should show. InitClassInfo and WriteDataBase set it, and
        /// Importroster_Click reads it after an import.
        /// </summary>
        string curClass;
        #region field
        /// <summary>
        /// Excel objects from application down to sheet, made by CreateExcelRef. They stay in
        /// fields after SaveToExcel so that BtnOK_Click and Importroster_Click can quit Excel and
        /// release them later, child objects first.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application _excelApp;
        private Microsoft.Office.Interop.Excel.Workbooks _books;
        private Microsoft.Office.Interop.Excel._Workbook _book;
        private Microsoft.Office.Interop.Excel.Sheets _sheets;
        private Microsoft.Office.Interop.Excel._Worksheet _sheet;
        /// <summary>
        /// Passed wherever an optional Excel interop argument is left out.
        /// </summary>
        private object _optionalValue = System.Reflection.Missing.Value;
        /// <summary>
        /// Points at the area the last AddExcelRows or AutoFitColumns call covered. SetHeaderStyle
        /// relies on it still being the header row.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range _range;
        private Microsoft.Office.Interop.Excel.Font _font;
        /// <summary>
        /// True while a WinCompileColl window made by Compile_Click is open. Save sets it back to
        /// false, so the next Compile_Click builds a new window and does not just activate the old
        /// one.
        /// </summary>
        public bool IsSetActivate = false;
        #endregion
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="flag"></param>
		public SwitchClbum(bool flag=false) {
            InitializeComponent();
            // DeleteExcel sets this flag to true when the working file cannot be touched.
            excelIsOpen = false;
            InitClassInfo();
            users = new List<personalInfo>();
            this.MouseMove += VoteWindow_MouseMove;
            // Fixed working workbook in the user's Documents folder. The DeleteExcel call below
            // removes a copy left over from an earlier session.
            filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\学生表.xlsx";
            DeleteExcel();
            isVoteBtn = flag;
            this.Topmost = true;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string. For example, O'Neil becomes O''Neil. Every statement in this
        /// class builds its values through this method.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        #region 添加班级代码
        /// <summary>
        /// Handles the editor's New event by adding a blank student under the current class id. The
        /// list is set to null and then bound again because a List&lt;T&gt; sends no change notice,
        /// so the grid would not show the new row.
        /// </summary>
        public void New() {
            personalInfo p = new personalInfo();
            p.Class_ID = DrawView.GetInstance().m_CurClassID;
            p.ClassName = "";
            p.ClassNum = "";
            p.DormitoryName = "";
            p.DormitoryNum = "";
            p.FilePath = "";
            p.Keypad_ID = "";
            p.StudentNum = "";
            p.StudentSale = "";
            p.Student_Name = "";
            p.Student_ID = "";
            users.Add(p);
            win.personalInfoList.ItemsSource = null;
            win.personalInfoList.ItemsSource = users;
        }
        #endregion
        #region 删除班级代码
        /// <summary>
        /// Handles the editor's Del event. With nothing selected it shows a message and changes
        /// nothing.
        /// </summary>
        public void Del() {
            if (win.personalInfoList.SelectedItem == null) {
                MessageBox.Show("未选定班级");
                return;
            }
            foreach (personalInfo per in users) {
                if (per.Class_ID == (win.personalInfoList.SelectedItem as personalInfo).Class_ID) {
                    // The break right after Remove is required: going on with the foreach after
                    // changing the list would throw on the next step.
                    users.Remove(win.personalInfoList.SelectedItem as personalInfo);
                    break;
                }
            }
            win.personalInfoList.ItemsSource = null;
            win.personalInfoList.ItemsSource = users;
        }
        #endregion
        #region 保存班级代码
        /// <summary>
        /// Handles the editor's Save event by replacing all of the class's Student_Data rows with
        /// the users list, then closing the editor. With an empty list it closes the editor and
        /// leaves the database as it is.
        /// </summary>
        public void Save() {
            IsSetActivate = false;
            if (users.Count == 0) {
                win.Close();
                return;
            }
            string sqlDelete;
            string sqlClassSign = "SELECT class_name,class_sign_ID from Class_Sign";
            DataTable dataClassSign = ReadSqlData.GetDataTable(sqlClassSign);
            DataRowCollection CSRow = dataClassSign.Rows;
            string signIndex = "";
            bool isFind = false;
            for (int i = 0; i < CSRow.Count; i++) {
                // The class is chosen by users[0].ClassName alone. The loop does not break, so if
                // several Class_Sign rows share that name, the last one wins.
                if (CSRow[i][0].ToString() == users[0].ClassName.ToString()) {
                    isFind = true;
                    signIndex = CSRow[i][1].ToString();
                }
            }
            if (!isFind) {
                // An unknown class gets a new id: the current time as a 14-digit year-to-second
                // stamp. Two new classes created in the same second would get the same id.
                signIndex = DateTime.Now.ToString("yyyyMMddHHmmss");
                string sqlClassSign1 = string.Format(@"INSERT INTO Class_Sign (class_sign_ID,class_name,de1) VALUES('{0}','{1}','1') ", SqlText(signIndex), SqlText(users[0].ClassName));
                ReadSqlData.ExecuteSQL(sqlClassSign1);
            }

            // The delete and the inserts below both use signIndex, so the deleted and
            // re-inserted rows are the same set.
            sqlDelete = string.Format(@"DELETE FROM Student_Data WHERE CLASS_ID='{0}'", SqlText(signIndex));
            ReadSqlData.ExecuteSQL(sqlDelete);

            // Each row is stored under signIndex, not under the item's own Class_ID, so every
            // edited student ends up in one class.
            foreach (personalInfo itm in users) {
                personalInfo p = itm;
                string sql = string.Format(@"INSERT INTO Student_Data (CLASS_ID,STUDENT_NAME,keypad_id,FilePath,
                       STUDENT_ID,STUDENT_NUM,STUDENT_SALE,CLASS_NAME,Class_NUMber,DormitoryName,DormitoryNumber)
                VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}')", SqlText(signIndex), SqlText(p.Student_Name),
                      SqlText(p.Keypad_ID), SqlText(p.FilePath), SqlText(p.Student_ID), SqlText(p.StudentNum), SqlText(p.StudentSale),
                      SqlText(p.ClassName), SqlText(p.ClassNum), SqlText(p.DormitoryName), SqlText(p.DormitoryNum));
                ReadSqlData.ExecuteSQL(sql);
            }
            win.Close();
        }
        #endregion
        #region 按键事件
        /// <summary>
        /// Tries to delete the working workbook first. If Excel still holds it, DeleteExcel shows a
        /// message and sets excelIsOpen, and the window stays open.
        /// </summary>
        private void Btnclose_Click(object sender, RoutedEventArgs e)
        {
            excelIsOpen = false;
            DeleteExcel();
            if(excelIsOpen)return;
            // Clears the menu's reference to this window so that a new one can be created later.
            SiderMenuCommand.GetInstance().switchclbun = null;
            this.Close();
        }
        #endregion
        #region 鼠标移动的方法
        /// <summary>
        /// 鼠标移动的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VoteWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }

        }

        /// <summary>
        /// Moving the file onto its own path serves as a probe: any failure is taken to mean the
        /// workbook is open in Excel. A read-only attribute is cleared before deleting, because
        /// File.Delete refuses read-only files. Other delete failures are ignored.
        /// </summary>
        private void DeleteExcel()
        {
            if (File.Exists(filePath))//判断文件是否存在
            {
                try
                {
                    File.Move(filePath, filePath); // 移动自己  
                }
                catch
                {
                    MessageBox.Show("excel文件已被打开，请先关闭excel");
                    excelIsOpen = true;
                    return;
                }
                try
                {
                    FileInfo fi = new FileInfo(filePath);
                    if (!(fi.Attributes.ToString().IndexOf("ReadOnly") == -1)) //判断文件是否只读
                        fi.Attributes = FileAttributes.Normal;

                    File.Delete(filePath);  //  调用C#的File类删除文件
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
        #region 处理引入上一次记录以及点击引入学生以及编译名单-代码
        private string filePath;
        private bool isVoteBtn;
        private bool excelIsOpen;

        private WinCompileColl win = null;
        List<personalInfo> users;
        /// <summary>
        /// Lets the user pick an .xls or .xlsx roster, frees any Excel instance still holding the
        /// working file and deletes that file, then writes the sheet into the database and enables
        /// Compile.
        /// </summary>
        private void Importroster_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Filter = "excel文件|*.xls;*.xlsx;";//文件类型
            dialog.FilterIndex = 1;
            dialog.RestoreDirectory = true;

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (File.Exists(filePath))//判断文件是否存在
                {
                    if (_excelApp != null)
                    {
                        _excelApp.Quit();
                        this.ReleaseCOM(_sheet);
                        this.ReleaseCOM(_sheets);
                        this.ReleaseCOM(_book);
                        this.ReleaseCOM(_books);
                        this.ReleaseCOM(_excelApp);
                    }
                    DeleteExcel();
                }
                // A null DataSet means the sheet could not be read; the import then stops and
                // Compile stays disabled.
                DataSet oleDsExcle = LoadDataFromExcel(dialog.FileName);//加载数据
                if (oleDsExcle == null)
                {
                    return;
                }
                WriteDataBase(oleDsExcle);//数据入库就可以编译名单

                Compile.IsEnabled = true;//数据载入后要查询，现在可以编译名单了
            }

            // This runs even when the dialog was cancelled. It adds the imported class name to the
            // combo box and selects it when the name is new; otherwise it shows the existing
            // entry.
            if (!cbFonts.Items.Contains(curClass))
            {
                cbFonts.Items.Add(curClass);
                cbFonts.SelectedIndex = cbFonts.Items.Count - 1;
            }
            else
            {
                cbFonts.Text = curClass;
            }
        }

        // 编译名单
        private void Compile_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds the users list in place instead of making a new one. An open editor window
            // is bound to this same list object.
            users.Clear();
            string sqlClassSign = "SELECT class_name,class_sign_ID from Class_Sign";
            DataTable dataClassSign = ReadSqlData.GetDataTable(sqlClassSign);
            DataRowCollection CSRow = dataClassSign.Rows;

            for (int i = 0; i < CSRow.Count; i++)
            {
                // SelectedValue is null when nothing is selected; the stored class id is then kept.
                if (cbFonts.SelectedValue != null && CSRow[i][0].ToString() == cbFonts.SelectedValue.ToString())
                {
                    DrawView.GetInstance().m_CurClassID = CSRow[i][1].ToString();
                }
            }

            // Column positions in this SELECT match the indexes read into each personalInfo below,
            // such as 0 for STUDENT_NUM and 9 for FilePath.
            string sql = string.Format(@"SELECT STUDENT_NUM,STUDENT_ID,STUDENT_NAME,STUDENT_SALE,CLASS_NAME,keypad_id,CLASS_NUMber,DormitoryNumber,DormitoryName,FilePath FROM Student_Data WHERE CLASS_ID = '{0}'
                                  ORDER BY keypad_id ASC", SqlText(DrawView.GetInstance().m_CurClassID));
            dataClassSign = ReadSqlData.GetDataTable(sql);
            for (int i = 0; i < dataClassSign.Rows.Count; i++)
            {
                personalInfo p = new personalInfo();
                p.Class_ID = DrawView.GetInstance().m_CurClassID;
                p.StudentNum = dataClassSign.Rows[i][0].ToString();
                p.Student_ID = dataClassSign.Rows[i][1].ToString();
                p.Student_Name = dataClassSign.Rows[i][2].ToString();
                p.StudentSale = dataClassSign.Rows[i][3].ToString();
                p.ClassName = dataClassSign.Rows[i][4].ToString();
                p.Keypad_ID = dataClassSign.Rows[i][5].ToString();
                p.ClassNum = dataClassSign.Rows[i][6].ToString();
                p.DormitoryNum = dataClassSign.Rows[i][7].ToString();
                p.DormitoryName = dataClassSign.Rows[i][8].ToString();
                p.FilePath = dataClassSign.Rows[i][9].ToString();
                users.Add(p);
            }

            // Events are subscribed only when the window is made, so each editor window calls New,
            // Del and Save once per click.
            if (!IsSetActivate)
            {
                win = new WinCompileColl();
                win.New += New;
                win.Del += Del;
                IsSetActivate = true;
                win.Save += Save;
                win.personalInfoList.ItemsSource = users;
                win.Show();
            }
            else
            {
                win.Activate();
            }
        }
        #endregion
        #region  引入学生的方法--excel操作
        /// <summary>
        /// Reads the worksheet named Sheet1 through the ACE OLE DB provider. HDR=YES makes the
        /// first row column names, and IMEX=1 reads columns with mixed types as text. Any failure,
        /// such as a missing provider or no Sheet1, returns null.
        /// </summary>
        public static DataSet LoadDataFromExcel(string filePath)
        {
            try
            {
                string strConn = "Provider=Microsoft.Ace.OleDb.12.0;" + "data source=" + filePath +
                               ";Extended Properties='Excel 12.0;HDR=YES;IMEX=1'"; //此连接可以操作.xls与.xlsx文件 (支持Excel2003 和 Excel2007 的连接字符串)
                //HDR=Yes，这代表第一行是标题，不做为数据使用 ，如果用HDR=NO,则表示第一行不是标题，做为数据来使用。系统默认的是YES

                OleDbConnection myConn = new OleDbConnection(strConn);

                myConn.Open();
                string strExcel = "";
                strExcel = @"select * from [Sheet1$]";


                OleDbDataAdapter myCommand = new OleDbDataAdapter(strExcel, myConn);
                DataSet ds = new DataSet();

                myCommand.Fill(ds, "Sheet1");
                myConn.Close();
                return ds;
            }
            catch (Exception)
            {
                return null;
            }

        }

        #endregion
        #region 数据入库的方法
        /// <summary>
        /// Files every row of the first table under one class, replacing that class's existing
        /// Student_Data rows. It then sets curClass and the shared current class id. The sheet
        /// needs at least ten columns, because indexes 0 to 9 are read from each row.
        /// </summary>
        public void WriteDataBase(DataSet OleDsExcle)
        {
            DataRowCollection dataRowCollection = OleDsExcle.Tables[0].Rows; //"Sheet1"大小写都可以
            if (dataRowCollection.Count == 0)
                return;
            string sqlClassSign = "SELECT class_name,class_sign_ID from Class_Sign";
            DataTable dataClassSign = ReadSqlData.GetDataTable(sqlClassSign);
            DataRowCollection CSRow = dataClassSign.Rows;
            string signIndex = "";
            bool isFind = false;
            for (int i = 0; i < CSRow.Count; i++)
            {
                // The class name is taken from column index 0 of the first data row only (the
                // column stored as CLASS_NAME, which Save looks the class up by), so every row is
                // filed under that one class. An empty sheet returns before this loop.
                if (CSRow[i][0].ToString() == dataRowCollection[0][0].ToString())
                {
                    isFind = true;
                    signIndex = CSRow[i][1].ToString();
                }
            }
            // New classes get a timestamp id in the same way as in Save.
            if (!isFind)
            {
                signIndex = DateTime.Now.ToString("yyyyMMddHHmmss");
                string sqlClassSign1 = string.Format(@"INSERT INTO Class_Sign (class_sign_ID,class_name,de1) VALUES('{0}','{1}','1') ", SqlText(signIndex), SqlText(dataRowCollection[0][0]));
                ReadSqlData.ExecuteSQL(sqlClassSign1);
            }

            string sqlDelete = string.Format(@"DELETE FROM Student_Data WHERE CLASS_ID = '{0}'", SqlText(signIndex));
            ReadSqlData.ExecuteSQL(sqlDelete);

            // The sheet's columns are stored in a different order: 2 goes to STUDENT_NUM, 5 to
            // STUDENT_ID, 9 to STUDENT_NAME, 1 to STUDENT_SALE, 0 to CLASS_NAME, 3 to keypad_id, 4
            // to Class_NUMber, 6 to DormitoryNumber, 7 to DormitoryName and 8 to FilePath.
            // MEETING_ID always gets the literal Iboard.
            for (int i = 0; i < dataRowCollection.Count; i++)
            {
                string sql3 = string.Format(@"INSERT INTO Student_Data (MEETING_ID, CLASS_ID, STUDENT_NUM,
                       STUDENT_ID,STUDENT_NAME,STUDENT_SALE,CLASS_NAME,keypad_id,Class_NUMber,DormitoryNumber,DormitoryName, FilePath)
                VALUES('Iboard', '{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}')", SqlText(signIndex),
                    SqlText(dataRowCollection[i][2]), SqlText(dataRowCollection[i][5]), SqlText(dataRowCollection[i][9]), SqlText(dataRowCollection[i][1]),
                    SqlText(dataRowCollection[i][0]), SqlText(dataRowCollection[i][3]), SqlText(dataRowCollection[i][4]), SqlText(dataRowCollection[i][6]),
                    SqlText(dataRowCollection[i][7]), SqlText(dataRowCollection[i][8]));

                ReadSqlData.ExecuteSQL(sql3);
            }
            curClass = dataRowCollection[0][0].ToString();
            DrawView.GetInstance().m_CurClassID = signIndex;
		}
        #endregion
        #region 初始化班级学生
        /// <summary>
        /// Fills the combo box with every class name. With no classes, Compile is disabled. When no
        /// class id is stored yet, the first class becomes current; otherwise the stored id is
        /// matched to its name so that it is displayed.
        /// </summary>
        private void InitClassInfo()
        {
            string sqlClassSign = "SELECT class_name,class_sign_ID from Class_Sign";
            DataTable dataClassSign = ReadSqlData.GetDataTable(sqlClassSign);
            DataRowCollection CSRow = dataClassSign.Rows;
            cbFonts.Items.Clear();
            if (CSRow.Count == 0)
            {
                Compile.IsEnabled = false;
            }
            else
            {
                for (int i = 0; i < CSRow.Count; i++)
                {
                    cbFonts.Items.Add(CSRow[i][0].ToString());
                }
                if (DrawView.GetInstance().m_CurClassID == "")
                {
                    cbFonts.SelectedIndex = 0;
                    curClass = CSRow[0][0].ToString();
                    DrawView.GetInstance().m_CurClassID = CSRow[0][1].ToString();
                }
                else
                {
                    for (int i = 0; i < CSRow.Count; i++)
                    {
                        if (CSRow[i][1].ToString() == DrawView.GetInstance().m_CurClassID)
                        {
                            curClass = CSRow[i][0].ToString();
                            cbFonts.Text = curClass;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Maps the chosen class name to its id in the shared current id, then removes the working
        /// workbook.
        /// </summary>
        private void cbFonts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            string sqlClassSign = "SELECT class_name,class_sign_ID from Class_Sign";
            DataTable dataClassSign = ReadSqlData.GetDataTable(sqlClassSign);
            DataRowCollection CSRow = dataClassSign.Rows;

            for (int i = 0; i < CSRow.Count; i++)
            {
                if (CSRow[i][0].ToString() == cbFonts.SelectedValue.ToString())
                {
                    DrawView.GetInstance().m_CurClassID = CSRow[i][1].ToString();
                }
            }
            DeleteExcel();
        }
        #endregion
        #region 关于操作excel的方法
        /// <summary>
        /// 将DataTable中数据写入到Excel
        /// </summary>
        /// <param name="excelName">保存位置</param>
        /// <param name="dataTable">要保存的DataTable</param>
        public void SaveToExcel(string excelName, System.Data.DataTable dataTable)
        {
            try
            {
                if (dataTable != null && dataTable.Rows.Count != 0)
                {
                    Mouse.SetCursor(Cursors.Wait);
                    CreateExcelRef();
                    FillSheet(dataTable);
                    SaveExcel(excelName);
                    Mouse.SetCursor(Cursors.Arrow);
                }
            }
            catch (Exception ex)
            {
                DrawView_CommonLib.DrawViewLog.WriteLog(ex.Message.ToString());
            }
            finally { }
        }

        /// <summary>
        /// 启动Excel并新建一个工作簿，取第一个工作表
        /// </summary>
        private void CreateExcelRef()
        {
            // Excel is started by ProgID with throwOnError set to true, so a machine without Excel
            // throws here. Sheet collections count from 1, so index 1 is the first sheet.
            _excelApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromProgID("Excel.Application", true));
            _books = _excelApp.Workbooks;
            _book = (Microsoft.Office.Interop.Excel._Workbook)_books.Add(_optionalValue);
            _sheets = _book.Worksheets;
            _sheet = (Microsoft.Office.Interop.Excel._Worksheet)_sheets[1];
        }

        /// <summary>
        /// 从startRange起写入rowCount行、colCount列的数据，_range指向写入的区域
        /// </summary>
        private void AddExcelRows(string startRange, int rowCount, int colCount, object values)
        {
            // The values array must have exactly rowCount by colCount elements. For example,
            // starting at A2 with 30 rows and 10 columns fills A2:J31.
            _range = _sheet.get_Range(startRange, _optionalValue).get_Resize(rowCount, colCount);
            _range.Value2 = values;
        }

        /// <summary>
        /// 从startRange起rowCount行、colCount列的列宽自适应
        /// </summary>
        private void AutoFitColumns(string startRange, int rowCount, int colCount)
        {
            _range = _sheet.get_Range(startRange, _optionalValue).get_Resize(rowCount, colCount);
            _range.Columns.AutoFit();
        }

        /// <summary>
        /// 写入数据
        /// </summary>
        /// <param name="dataTable"></param>
        private void FillSheet(System.Data.DataTable dataTable)
        {
            /*
             * 如果已经建好啦模板，那么这一步不需要。如果没有建模版，那么需要加入下面代码
             */
            object[] header = CreateHeader(dataTable);
            /*
             * 写入数据
             */
            WriteData(header, dataTable);
        }

        /// <summary>
        /// 写入数据到Excel
        /// </summary>
        /// <param name="header">写入的标题头，如果已经用模板建好可以不需要这个参数</param>
        /// <param name="dataTable">要写入的数据源</param>
        private void WriteData(object[] header, System.Data.DataTable dataTable)
        {
            // Cells are read by column index up to the header count, so the table needs at least
            // as many columns as CreateHeader supplies, currently ten.
            object[,] objData = new object[dataTable.Rows.Count, header.Length];
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow dr = dataTable.Rows[i];
                for (int j = 0; j < header.Length; j++)
                {
                    object content = dataTable.Rows[i][j];
                    objData[i, j] = (content == null ? "" : content.ToString());
                }
            }
            // Data starts under the header at A2. The autofit area adds one row so the header is
            // included: 30 data rows give A1:J31.
            AddExcelRows("A2", dataTable.Rows.Count, header.Length, objData);
            //将所有列自适应宽度
            AutoFitColumns("A1", dataTable.Rows.Count + 1, header.Length);

        }

        /// <summary>
        /// 获取标题栏
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        private object[] CreateHeader(System.Data.DataTable dataTable)
        {
            //创建标题头
            List<object> headers = new List<object>();
            // These ten captions are written as row 1, in the order of the table's columns.
            headers.Add("机身号");
            headers.Add("班级");
            headers.Add("学号");
            headers.Add("寝室号");
            headers.Add("编号");
            headers.Add("卡号");
            headers.Add("标准寝室号");
            headers.Add("标准寝室名");
            headers.Add("学生编号");
            headers.Add("学生名称");
            object[] header = headers.ToArray();
            //写标题栏
            AddExcelRows("A1", 1, header.Length, header);
            //设置标题头样式
            SetHeaderStyle();
            return header;
        }

        /// <summary>
        /// 设置标题头样式
        /// </summary>
        private void SetHeaderStyle()
        {
            _font = this._range.Font;
            _font.Bold = true;
        }

        /// <summary>
        /// 保存为Excel文件
        /// </summary>
        /// <param name="excelName"></param>
        private void SaveExcel(string excelName)
        {
            //关闭Excel不可见
            _excelApp.Visible = false;
            // xlExcel8 is the Excel 97-2003 .xls format, whatever extension excelName has.
            _book.SaveAs(excelName,
                Microsoft.Office.Interop.Excel.XlFileFormat.xlExcel8,
                System.Type.Missing, System.Type.Missing,
                System.Type.Missing, System.Type.Missing,
                Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange,
                System.Type.Missing, System.Type.Missing, System.Type.Missing,
                System.Type.Missing, System.Type.Missing);
        }

        /// <summary>
        /// 释放COM非托管对象
        /// </summary>
        /// <param name="pObj">传入要释放对象，如 ApplicationClass, Workbook Class, Worksheet Class</param>
        /// <returns>void</returns>
        private void ReleaseCOM(object pObj)
        {
            try
            {
                // Lowers the runtime wrapper's reference count. Any failure is rethrown as a
                // generic exception without the original one. Setting pObj to null only clears the
                // parameter, so callers must clear their own fields, as BtnOK_Click does with
                // _excelApp.
                Marshal.ReleaseComObject(pObj);
            }
            catch
            {
                throw new Exception("operate fail！");
            }
            finally { pObj = null; }

        }

        #endregion
        #region 处理确定按钮点击事件
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {

			//判断excel中是否有表（文件）存在，有则弹出提示
			if (File.Exists(filePath))
			{
				// Excel has to quit and let go of the file before OLE DB can read it and
				// DeleteExcel can remove it.
				if (_excelApp != null)
				{
					_excelApp.Quit();
					ReleaseCOM(_sheet);
					ReleaseCOM(_sheets);
					ReleaseCOM(_book);
					ReleaseCOM(_books);
					ReleaseCOM(_excelApp);
					_excelApp = null;
				}
				// If reading fails, a message is shown and the window stays open, with the working
				// file kept.
				DataSet oleDsExcle = LoadDataFromExcel(filePath);//加载数据
				if (oleDsExcle == null)
				{
					MessageBox.Show("excel文件读取失败");
					return;
				}
				WriteDataBase(oleDsExcle);//数据入库就可以
				DeleteExcel();
			}
			// Closes this window and opens the Curriculum window in every case except a failed
			// read.
			SiderMenuCommand.GetInstance().switchclbun = null;
            this.Close();

            Curriculum curr = new Curriculum();
            curr.Show();
        }
        #endregion
        #region excel打开按钮
        /// <summary>
        /// Reads Sheet1 of an .xls file through the ODBC Excel driver and returns the first table,
        /// or null on any failure. The finally block runs after the return value has been taken, so
        /// the command and adapter are always disposed and an open connection is closed.
        /// </summary>
        public DataTable LoadExcel(string pPath)
        {
            string strConn = "Driver={Microsoft Excel Driver (*.xls)};" + @"ReadOnly=False;DBQ=";

            strConn = strConn + pPath;
            OdbcConnection cn = new OdbcConnection(strConn);
            OdbcCommand cmd = new OdbcCommand();
            cmd.Connection = cn;

            string strsql = "select * from [Sheet1$]";
            cmd.CommandText = strsql;
            OdbcDataAdapter adp = new OdbcDataAdapter(cmd);
            DataSet ds = new DataSet();
            try
            {
                adp.Fill(ds);
                return ds.Tables[0];
            }
            catch (Exception)
            {
                ds = null;
                return null;
            }
            finally
            {
                cmd.Dispose();
                cmd = null;
                adp.Dispose();
                adp = null;
                if (cn.State == ConnectionState.Open)
                {
                    cn.Close();
                }
                cn = null;
            }
        }

        #endregion


    }

}

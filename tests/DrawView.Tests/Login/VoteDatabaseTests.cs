/*
 * Runs SymeRo's vote SQL against a private copy of the shipped DefaultInfo.db. The constructor
 * finds and copies the file and opens one connection, each test sends its statements through
 * Scalar, and Dispose closes the connection and deletes the copy. xUnit builds a new instance for
 * each test, so every test starts from an unmodified copy.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

namespace DrawView.Tests.Login
{
    // SymeRo's vote windows keep their tables in 013_SymeRo/data/DefaultInfo.db; these run the
    // windows' own SQL (as ReadSqlData sends it) against a copy of that shipped database.
    public class VoteDatabaseTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, which File.Copy with overwrite set to true then
        /// replaces with the database.
        /// </summary>
        private readonly string dbFile = Path.GetTempFileName();
        private readonly SqliteConnection conn;

        public VoteDatabaseTests()
        {
            // Walks up one parent folder at a time from the test binaries until a folder with
            // 013_SymeRo/data/DefaultInfo.db is found. TrimEnd removes a trailing separator so
            // that GetDirectoryName returns the parent and not the same folder. If no ancestor has
            // the file, dir becomes null above the root and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "013_SymeRo", "data", "DefaultInfo.db")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            File.Copy(Path.Combine(dir, "013_SymeRo", "data", "DefaultInfo.db"), dbFile, true);
            conn = new SqliteConnection("Data Source=" + dbFile);
            conn.Open();
        }

        /// <summary>
        /// The connection is disposed first so that the file is no longer held open when it is
        /// deleted.
        /// </summary>
        public void Dispose()
        {
            conn.Dispose();
            File.Delete(dbFile);
        }

        /// <summary>
        /// Returns the first column of the first row, or null when no row comes back. The keypad
        /// lookup below relies on that null.
        /// </summary>
        private object Scalar(string sql)
        {
            using (var cmd = new SqliteCommand(sql, conn))
                return cmd.ExecuteScalar();
        }

        [Fact]
        public void ImportedRoster_IsTheRosterThatTheKeypadsAreMatchedAgainst()
        {
            // SwitchClbum.WriteDataBase: the class and one student row from the spreadsheet.
            Scalar("INSERT INTO Class_Sign (class_sign_ID,class_name,de1) VALUES('20240101093005','三年二班','1') ");
            // The class row and the student row share id 20240101093005. The reads that follow
            // query [student-info] and not Student_Data, so they only pass if the database carries
            // this row there, with keypad_id as 学籍码 and FilePath as 头像.
            Scalar(@"INSERT INTO Student_Data (MEETING_ID, CLASS_ID, STUDENT_NUM,
                       STUDENT_ID,STUDENT_NAME,STUDENT_SALE,CLASS_NAME,keypad_id,Class_NUMber,DormitoryNumber,DormitoryName, FilePath)
                VALUES('Iboard', '20240101093005','07','1001','张三','1','三年二班','K0007','2','3','A','StudentIcon\flp.png')");

            // VoteManger.InitStuDatas and the keypad lookup while a vote runs.
            using (var cmd = new SqliteCommand("select studentName,学籍码,头像 from [student-info] where [无效]=0 and [courseID]=20240101093005", conn))
            using (var reader = cmd.ExecuteReader())
            {
                // Exactly one matching row is expected, which is why the second Read must return
                // false.
                Assert.True(reader.Read());
                Assert.Equal("张三", reader.GetString(0));
                Assert.Equal("K0007", reader.GetString(1));
                Assert.Equal(@"StudentIcon\flp.png", reader.GetString(2));
                Assert.False(reader.Read());
            }
            // A known keypad id yields the student's id, while an unknown one yields no row, so
            // Scalar returns null.
            object studentID = Scalar("select studentID from [student-info] where [无效]=0 and 学籍码 = 'K0007' and [courseID]=20240101093005");
            Assert.NotNull(studentID);
            Assert.Null(Scalar("select studentID from [student-info] where [无效]=0 and 学籍码 = 'K9999' and [courseID]=20240101093005"));

            // The press is then stored with the looked-up id (VoteManger.KeyEventCallBackFunction).
            Scalar(string.Format("insert into [student-result](questionID,studyCode,isRight,keyInfo,courseID,[无效]) values({0},'{1}',{2},'{3}','{4}',{5})",
                "20240101094000", "K0007", studentID, "AC", "20240101093005", "0"));
            // SQLite returns count(*) as a long, so the expected value must be 1L; an int 1 would
            // not be Equal to it.
            Assert.Equal(1L, Scalar("select count(*) from [student-result] where studyCode='K0007'"));
        }

        [Fact]
        public void WindowQueries_FindTheirTablesAndColumns()
        {
            // Each statement only has to run without error, and its result is ignored. The
            // exception is the QuestionList insert, whose row the final count checks.
            string[] queries =
            {
                "select student_num from [course-info] where [无效]=0",
                "select  * from QuestionList where courseID=20240101093005",
                "select  id from QuestionList where courseID=20240101093005 and num=1 ",
                "insert into QuestionList values(20240101093005,20240101094000,'q.jpg',4,'2024-01-01',1,0,0)",
                "select iscorrect from t_olquestion where idcontent=1 and idcourse=20240101093005",
                "update t_olquestion set useranswer='A',right_percent=50 where idcontent=1 and idcourse=20240101093005",
                "select a.type,right_percent,filepath,itemnum,ansertext,iscorrect from t_olquestion a join t_olanswer b on a.idcontent=b.idcontent and a.idcourse=b.idcourse where a.idcontent=1 and a.idcourse=20240101093005",
                "select filepath,ansertext,itemnum,type from t_olanswer where idcontent=1 and idcourse=20240101093005",
                "SELECT answer  FROM StudentAnswer WHERE courseID=20240101093005 and studentID=1",
                "SELECT * FROM QuestionModel WHERE courseID=20240101093005 and type=1 and studentID=1",
                "DELETE FROM Student_Data WHERE CLASS_ID='20240101093005'",
                "SELECT STUDENT_NUM,STUDENT_ID,STUDENT_NAME,STUDENT_SALE,CLASS_NAME,keypad_id,CLASS_NUMber,DormitoryNumber,DormitoryName,FilePath FROM Student_Data WHERE CLASS_ID = '20240101093005' ORDER BY keypad_id ASC",
            };
            foreach (string sql in queries)
                Scalar(sql);
            // The count of 1 holds only if the shipped copy has no other QuestionList row with
            // num=1 for this course.
            Assert.Equal(1L, Scalar("select count(*) from QuestionList where courseID=20240101093005 and num=1"));
        }
    }
}

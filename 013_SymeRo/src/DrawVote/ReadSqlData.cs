/*
 * Gives static access to a SQLite database kept in the temp folder, and creates it on first use by
 * copying a template from the application's data directory. GetDataTable reads query results into
 * a DataTable, and the two ExecuteSQL overloads run statements. Each of them builds its own
 * connection from DbPath.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Windows;
using DrawView_CommonLib;

namespace SymeRo.DrawVote
{
    #region      学生

    class ReadSqlData
    {
        #region     获得数据

        public static string DbPath
        {
            get
            {
                // This check runs on every read of DbPath, so a missing temp copy is recreated
                // from the template; File.Copy throws if the template itself is absent.
                if (!File.Exists(CommonVariable.s_TempFilePath + "DefaultInfo.db"))
                    File.Copy(AppDomain.CurrentDomain.BaseDirectory + "data\\DefaultInfo.db", CommonVariable.s_TempFilePath + "DefaultInfo.db");
                return string.Format("data source={0}", CommonVariable.s_TempFilePath + "DefaultInfo.db");
            }
        }

        public static DataTable GetDataTable(string sSQL)
        {

            DataTable ds = null;
            try
            {
                SQLiteConnection connection = new SQLiteConnection(DbPath);
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.CommandText = sSQL;
                //设置命令的连接
                cmd.Connection = connection;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                ds = new DataTable();
                // Fill opens and closes a closed connection by itself, so no explicit Open is
                // needed here.
                da.Fill(ds);
                return ds;
            }
            catch (Exception)
            {
                // Any failure, bad SQL included, comes back as null rather than an exception, so
                // callers must test for null.
                return null;
            }

        }

        public static int ExecuteSQL(string sSQL)
        {
            using (SQLiteConnection conn = new SQLiteConnection(DbPath))
            {
                SQLiteCommand command = new SQLiteCommand();
                conn.Open();
                command.CommandText = sSQL;
                command.Connection = conn;
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs SQL whose values are bound as @p0, @p1, ... in the order given.
        /// </summary>
        public static int ExecuteSQL(string sSQL, params object[] values)
        {
            using (SQLiteConnection conn = new SQLiteConnection(DbPath))
            {
                SQLiteCommand command = new SQLiteCommand(sSQL, conn);
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                conn.Open();
                return command.ExecuteNonQuery();
            }
        }

        #endregion
    }



    class StudentInfo
    {
        /// <summary>
        /// 按键ID
        /// </summary>
        public string keyID;
        /// <summary>
        /// 学生姓名
        /// </summary>
        public string studentName;
        /// <summary>
        /// 照片路径
        /// </summary>
        public string filePath;
    }
    #endregion
}

/*
 * Holds one static database connection, built from the connection string when the type is first
 * used, that the query classes reuse.
 */
using System;
using System.Data.SqlClient;

namespace DrawView_DataBase
{
    public class DrawViewDBInfo
    {

        public static String sqlConnection = @"server=db.example;database=DrawViewDB;uid=sa;pwd=<password>";
        public static System.Data.IDbConnection conn = new SqlConnection(sqlConnection);
    }
}

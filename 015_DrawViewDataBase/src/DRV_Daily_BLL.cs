/*
 * Returns the staff rows for one fixed job post, run on the shared static connection, with Dapper
 * mapping each row into a DRV_Daily.
 */
using Dapper;
using System.Collections.Generic;
using System.Linq;

namespace DrawView_DataBase
{
    public class DRV_Daily_BLL
    {
        public List<DRV_Daily> GetDailyInfo()
        {
            string sql = @"select * from 换图计划用户表 where 岗位='生产操作工';";

            return DrawViewDBInfo.conn.Query<DRV_Daily>(sql).ToList();
        }
    }

}

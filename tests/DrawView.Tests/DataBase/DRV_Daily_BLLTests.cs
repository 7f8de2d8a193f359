/*
 * Checks DRV_Daily_BLL.GetDailyInfo against an in-memory SQLite table filled with Dapper. The test
 * swaps its connection into the static DrawViewDBInfo.conn, reads the rows back and then puts the
 * previous connection back.
 */
using Dapper;
using DrawView_DataBase;
using Mono.Data.Sqlite;
using Xunit;

namespace DrawView.Tests.DataBase
{
    public class DRV_Daily_BLLTests
    {
        [Fact]
        public void GetDailyInfo_ReturnsOnlyProductionOperators()
        {
            using (var conn = new SqliteConnection("Data Source=:memory:"))
            {
                // Kept open: an in-memory database lives as long as its connection.
                conn.Open();
                // Rows 1 and 3 share one value in the last column and row 2 has another, so
                // expecting ids 1 and 3 tests the filter on that column.
                conn.Execute("create table 换图计划用户表 (staffID integer, staffName text, staffAuthority text, part text, staffPassword text, 岗位 text)");
                conn.Execute("insert into 换图计划用户表 values (@id, @name, @auth, @part, @pwd, @post)", new[]
                {
                    new { id = 1, name = "张三", auth = "operator", part = "A", pwd = "p1", post = "生产操作工" },
                    new { id = 2, name = "李四", auth = "admin", part = "B", pwd = "p2", post = "管理员" },
                    new { id = 3, name = "王五", auth = "operator", part = "C", pwd = "p3", post = "生产操作工" },
                });
                // The connection is a shared static, so the old value is kept and restored in
                // finally even when an assertion throws.
                var saved = DrawViewDBInfo.conn;
                DrawViewDBInfo.conn = conn;
                try
                {
                    var rows = new DRV_Daily_BLL().GetDailyInfo();

                    // Order matters here: the ids must come back as 1 then 3, so rows[1] is the
                    // third inserted row, which is then checked field by field.
                    Assert.Equal(new[] { 1, 3 }, rows.ConvertAll(r => r.staffID));
                    Assert.Equal("王五", rows[1].staffName);
                    Assert.Equal("operator", rows[1].staffAuthority);
                    Assert.Equal("C", rows[1].part);
                    Assert.Equal("p3", rows[1].staffPassword);
                }
                finally
                {
                    DrawViewDBInfo.conn = saved;
                }
            }
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using SymeRo.LoginWin;
using Xunit;

namespace DrawView.Tests.Login
{
    // The parts of sign-in and online resources that run without a window: the sign-in history
    // file the login window keeps (XmlHelper over UsersOfHistory) and a page of the server's
    // resource list as OnlineResources reads it.
    public class LoginDataTests
    {
        [Fact]
        public void SignInHistory_WrittenByTheLoginWindow_IsReadBackInOrder()
        {
            string file = Path.GetTempFileName();
            try
            {
                // InsertXml puts the newest name first; ObjectSerializeToXml writes the list.
                var history = new UsersOfHistory
                {
                    Users = new List<User>
                    {
                        new User { Name = "13800138000", Number = "86", Code = "+86" },
                        new User { Name = "teacher01", Number = "44", Code = "+44" },
                    }
                };
                XmlHelper.ObjectSerializeToXml(file, history);

                // GetUsersOfHistory reads it back on the next start.
                UsersOfHistory read = XmlHelper.XmlDeserializeToObject<UsersOfHistory>(file);
                Assert.Equal(new[] { "13800138000", "teacher01" }, read.Users.ConvertAll(u => u.Name).ToArray());
                Assert.Equal("+44", read.Users[1].Code);

                // A damaged file gives null, which GetUsersOfHistory treats as no history.
                File.WriteAllText(file, "<UsersOfHistory><User>");
                Assert.Null(XmlHelper.XmlDeserializeToObject<UsersOfHistory>(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SignInHistory_StaysWhenASaveFails()
        {
            string file = Path.GetTempFileName();
            try
            {
                var history = new UsersOfHistory { Users = new List<User> { new User { Name = "teacher01", Number = "86", Code = "+86" } } };
                XmlHelper.ObjectSerializeToXml(file, history);

                // A save that fails (a type XmlSerializer cannot write) keeps the last saved list.
                XmlHelper.ObjectSerializeToXml(file, new Dictionary<string, string>());
                Assert.Equal("teacher01", XmlHelper.XmlDeserializeToObject<UsersOfHistory>(file).Users[0].Name);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PhoneCheck_WithTheRegionOfTheSelector_AcceptsAValidNumber()
        {
            // DrawViewLogin: RegexHelper.IsPhone(<region label>, <number typed>)
            Assert.True(RegexHelper.IsPhone("中国(CHN +86)", "13800138000"));
            Assert.True(RegexHelper.IsPhone("美国(USA +1)", "2025550123"));
            Assert.False(RegexHelper.IsPhone("中国(CHN +86)", "1380013800"));
        }

        [Fact]
        public void OnlineResourcePage_GivesTheRowsTheCardsShow()
        {
            // OnlineResources: serializer.Deserialize<NewJsonFormat>(JsonData.data).rows
            const string page = "{\"total\":\"2\",\"rows\":[" +
                "{\"ID\":\"17\",\"RName\":\"Fractions\",\"ThumbURL\":\"t/17.png\",\"URL\":\"r/17.mspt\",\"ClickCount\":5,\"PressName\":\"Press\",\"GradeName\":\"Grade 3\",\"SchoolID\":\"9\",\"CreateUser\":\"u1\"}," +
                "{\"ID\":\"18\",\"RName\":\"Angles\",\"ClickCount\":0}]}";
            NewJsonFormat list = new JavaScriptSerializer().Deserialize<NewJsonFormat>(page);

            Assert.Equal("2", list.total);
            Assert.Equal(2, list.rows.Count);
            CollectOperation first = list.rows[0];
            Assert.Equal("17", first.Id);
            Assert.Equal("Fractions", first.Rname);
            Assert.Equal("t/17.png", first.ThumbUrl);
            Assert.Equal("r/17.mspt", first.url);
            Assert.Equal(5, first.Clickcount);
            Assert.Equal("Grade 3", first.gradeName);
            Assert.Equal("Angles", list.rows[1].Rname);
        }
    }
}

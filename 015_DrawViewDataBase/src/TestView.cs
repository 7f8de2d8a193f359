/*
 * Name-and-authority view of a staff record, without its other fields.
 */
namespace DrawView_DataBase
{
    public class TestView
    {
        public string staffName { get; set; }
        public string staffAuthority { get; set; }
    }
}

/*
 * Staff record shape; Dapper fills each property from a query column of the same name.
 */
namespace DrawView_DataBase
{
    public class DRV_Daily
    {
        public int staffID { get; set; }
        public string staffName { get; set; }
        public string staffAuthority { get; set; }

        public string part { get; set; }
        public string staffPassword { get; set; }
    }
}

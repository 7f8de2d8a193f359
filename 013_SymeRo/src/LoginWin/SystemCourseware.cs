/*
 * A plain data holder for one system courseware entry; its auto-properties raise no change
 * notifications even though it derives from NotificationObject.
 */
namespace SymeRo.LoginWin
{
    public class SystemCourseware : NotificationObject
    {
    
        public string groupId { get; set; }
        public string name { get; set; }
        public string time { get; set; }
        public string size { get; set; }
        /// <summary>
        /// An int flag rather than a bool, so its meaning depends on which numbers callers store.
        /// </summary>
        public int IsActived { get; set; }
        public string filepath { get; set; }
        public string md5 { get; set; }
    }
}

/*
 * A data holder for one named group of course entries, with an id, a thumbnail and an update time,
 * and its entries kept in courseCatalog.
 */
using SymeRo.CustomControl;
using System.Collections.Generic;
using System.Web;

namespace SymeRo
{
    /// <summary>
    /// 描述：(层级课程目录共用）
    /// </summary>
    public class GroupCourseCatalog
    {
        public string id { get; set; }
        public string groupName { get; set; }
        public string imgSource { get; set; }

        public string updateTime { get; set; }

        public List<CourseCatalog> courseCatalog { get; set; }

    }
}

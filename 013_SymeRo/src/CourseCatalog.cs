using SymeRo.CustomControl;
using System.Web;

namespace SymeRo
{
    /// <summary>
    /// 描述：课程目录共用类
    /// </summary>
    public class CourseCatalog
    {
        /// <summary>
        /// 课程ID/GroupID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public EnumCourseFileType type { get; set; }
        /// <summary>
        /// 缩略图
        /// </summary>
        public string imgSource { get; set; }
        /// <summary>
        /// 资源/文件地址
        /// </summary>
        public string fileSource { get; set; }
        /// <summary>
        /// 课程标题
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 更新/创建时间
        /// </summary>
        public string updateTime { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public string size { get; set; }
    }
   
}

/*
 * Groups course operations (upload from a path, download, update, and listing courses for a name
 * with an optional password) as public instance methods on one class.
 */
using Newtonsoft.Json;
using System.Windows;

namespace SymeRo.DrawViewCloudCourse
{
    public class CloudCourse
    {
        public void UpLoadCourse(string coursePath)
        {}
        public void DownLoadCourse()
        {}
        /// <summary>
        /// 升级
        /// </summary>
        public  void UpdateCourse()
        {}

        /// <summary>
        /// 获取课程列表
        /// </summary>
        /// <param name="name"></param>
        /// <param name="password"></param>
        public void GetCourselist(string name,string password="")
        {}
    }



}

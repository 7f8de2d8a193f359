/*
 * Holds one record as change-notifying properties. Each setter writes its private field and then
 * calls the inherited RaisePropertyChanged with the property's own name; each getter only returns
 * the field. Nothing is validated or converted: IDs, times and user names are kept as whatever
 * strings the caller assigns, and only GradeID is an int. No property reads or updates another, so
 * they can be assigned in any order.
 */
using System.Runtime.CompilerServices;

namespace SymeRo.LoginWin
{
/// <summary>
/// SchoolCurrency class.
/// </summary>
public class SchoolCurrency : NotificationObject
    {
        #region 字段定义
/// <summary>
/// Backing fields, one per property. The string fields start as null and _GradeID starts as 0 until
/// a setter runs.
/// </summary>
private int _GradeID;
        private string _GradeName;
        private string _SchoolID;
        private string _Remark;
        private string _WeChatToken;
        private string _Semester;
        private string _SordID;
        private string _CreateUser;
        private string _CreateTime;
        private string _ModifyUser;
        private string _ModifyTime;
        private string _AddUserName;
        private string _EditUserName;
        #endregion
        #region 属性定义

        /// <summary>
        /// An int here, while SubjectHerper.GradeID is a string, so copying a value between the two
        /// classes needs an explicit conversion.
        /// </summary>
        public int GradeID
        {
            // NoInlining stops the JIT from inlining this accessor; every accessor in the class
            // carries the same attribute.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _GradeID; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                // The field is written before the notification, so a listener that reads GradeID
                // during the event sees the new value. There is no equality check, so assigning
                // the same value still raises the event.
                _GradeID = value;
                // The string must match the property name exactly, including case. Otherwise the
                // event reports a name that no property in this class has.
                RaisePropertyChanged("GradeID");
            }
        }
        public string GradeName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _GradeName; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _GradeName = value;
                RaisePropertyChanged("GradeName");
            }
        }
        public string SchoolID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _SchoolID; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _SchoolID = value;
                RaisePropertyChanged("SchoolID");
            }
        }
        public string Remark
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _Remark; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _Remark = value;
                RaisePropertyChanged("Remark");
            }
        }
        public string WeChatToken
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _WeChatToken; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _WeChatToken = value;
                RaisePropertyChanged("WeChatToken");
            }
        }
        public string Semester
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _Semester; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _Semester = value;
                RaisePropertyChanged("Semester");
            }
        }
        public string SordID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _SordID; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _SordID = value;
                RaisePropertyChanged("SordID");
            }
        }
        public string CreateUser
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _CreateUser; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _CreateUser = value;
                RaisePropertyChanged("CreateUser");
            }
        }
        /// <summary>
        /// Times are plain strings, so their format is whatever the caller supplied, and no date
        /// parsing or ordering happens here.
        /// </summary>
        public string CreateTime
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _CreateTime; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _CreateTime = value;
                RaisePropertyChanged("CreateTime");
            }
        }
        public string ModifyUser
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _ModifyUser; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _ModifyUser = value;
                RaisePropertyChanged("ModifyUser");
            }
        }
        public string ModifyTime
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _ModifyTime; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _ModifyTime = value;
                RaisePropertyChanged("ModifyTime");
            }
        }
        /// <summary>
        /// AddUserName and EditUserName are separate from CreateUser and ModifyUser; setting one
        /// pair leaves the other unchanged.
        /// </summary>
        public string AddUserName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _AddUserName; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _AddUserName = value;
                RaisePropertyChanged("AddUserName");
            }
        }
        public string EditUserName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _EditUserName; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _EditUserName = value;
                // A new property follows the same pattern: a backing field, a store, then
                // RaisePropertyChanged with the exact property name.
                RaisePropertyChanged("EditUserName");
            }
        }
        #endregion
    }
}

/*
 * Holds one record as change-notifying properties. Each setter writes the value to its private
 * field and then passes the property's exact name to the inherited RaisePropertyChanged; each
 * getter only returns the field. Only SubjectID is an int. Every other value, including GradeID
 * and the times, is a raw string with no parsing or validation. Properties are independent, so
 * they can be set in any order without one overwriting another.
 */
using System.Runtime.CompilerServices;

namespace SymeRo.LoginWin
{
/// <summary>
/// SubjectHerper class.
/// </summary>
public class SubjectHerper : NotificationObject
    {
        #region 字段定义
/// <summary>
/// Backing fields, one per property. The strings start as null and _SubjectID as 0 until assigned.
/// </summary>
private int _SubjectID;
        private string _CourseName;
        private string _CourseEn;
        private string _SchoolID;
        private string _Property;
        private string _Property_DisPlay;
        private string _GradeID;
        private string _TitlePic;
        private string _SordID;
        private string _Remark;
        private string _CreateUser;
        private string _CreateTime;
        private string _ModifyUser;
        private string _ModifyTime;
        #endregion
        #region 属性定义

        /// <summary>
        /// NoInlining on both accessors keeps the JIT from inlining them, as on every accessor in
        /// this class.
        /// </summary>
        public int SubjectID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _SubjectID; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                // The field is assigned before the event, so handlers see the new SubjectID. The
                // event is raised even when the value does not change.
                _SubjectID = value;
                RaisePropertyChanged("SubjectID");
            }
        }
        public string CourseName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _CourseName; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _CourseName = value;
                RaisePropertyChanged("CourseName");
            }
        }
        public string CourseEn
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _CourseEn; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _CourseEn = value;
                RaisePropertyChanged("CourseEn");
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
        /// <summary>
        /// Property and Property_DisPlay are separate fields. Changing one neither updates nor
        /// notifies the other.
        /// </summary>
        public string Property
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _Property; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _Property = value;
                RaisePropertyChanged("Property");
            }
        }
        public string Property_DisPlay
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _Property_DisPlay; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _Property_DisPlay = value;
                RaisePropertyChanged("Property_DisPlay");
            }
        }
        /// <summary>
        /// A string here, unlike the int GradeID in SchoolCurrency, so values moved between the two
        /// classes need conversion.
        /// </summary>
        public string GradeID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _GradeID; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _GradeID = value;
                RaisePropertyChanged("GradeID");
            }
        }
        /// <summary>
        /// Only the string is stored; nothing here opens or checks it.
        /// </summary>
        public string TitlePic
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _TitlePic; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _TitlePic = value;
                RaisePropertyChanged("TitlePic");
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
        /// Creation and modification times are strings, kept in whatever format the caller assigns.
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
                // The notified name must stay identical to the property name. Renaming the
                // property without also changing this string makes the event report a name that no
                // longer exists.
                RaisePropertyChanged("ModifyTime");
            }
        }
        #endregion
    }
}

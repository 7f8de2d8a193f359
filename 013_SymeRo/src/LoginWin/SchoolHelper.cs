/*
 * Holds one record as change-notifying properties. Each setter stores the value in its private
 * field and then calls the inherited RaisePropertyChanged with the property's name; each getter
 * only returns the field. Property names here start with a lowercase letter, and the notified
 * strings use that same casing. Nothing is parsed or checked: times, addresses, telephone text and
 * the class list are kept as raw strings. Only Id and state are ints. No property touches another,
 * so the order of assignment does not matter.
 */
using System.Runtime.CompilerServices;

namespace SymeRo.LoginWin
{
/// <summary>
/// SchoolHelper class.
/// </summary>
public class SchoolHelper : NotificationObject
    {
        #region 字段定义
/// <summary>
/// Backing fields, one per property. The string fields start as null, and _Id and _state start as 0
/// until set.
/// </summary>
private int _Id;
        private string _schoolID;
        private string _schoolName;
        private string _schoolAddr;
        private string _contacts;
        private string _contactsTel;
        private string _remark;
        private string _registorTime;
        private string _schoolType;
        private string _schoolType_DisPlay;
        private string _createUser;
        private string _createTime;
        private string _modifyUser;
        private string _modifyTime;
        private string _schoolLogo;
        private string _validDate;
        private int _state;
        private string _innerIP;
        private string _outerIP;
        private string _addUserName;
        private string _classList;
        #endregion
        #region 属性定义

        /// <summary>
        /// The same casing rule applies to every property: the string passed to
        /// RaisePropertyChanged must equal the property name, so "Id" here and "schoolID" below are
        /// spelled exactly as declared.
        /// </summary>
        public int Id
        {
            // NoInlining stops the JIT from inlining this accessor; every accessor in the class
            // has it.
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _Id; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                // The store happens before the notification, so handlers that read Id during the
                // event get the new value. The event also fires when the same value is assigned
                // again.
                _Id = value;
                RaisePropertyChanged("Id");
            }
        }
        /// <summary>
        /// Lowercase schoolID is a distinct name from SchoolID in SchoolCurrency and SubjectHerper.
        /// Code that matches notifications by name must use this casing.
        /// </summary>
        public string schoolID
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _schoolID; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _schoolID = value;
                RaisePropertyChanged("schoolID");
            }
        }
        public string schoolName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _schoolName; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _schoolName = value;
                RaisePropertyChanged("schoolName");
            }
        }
        public string schoolAddr
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _schoolAddr; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _schoolAddr = value;
                RaisePropertyChanged("schoolAddr");
            }
        }
        public string contacts
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _contacts; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _contacts = value;
                RaisePropertyChanged("contacts");
            }
        }
        /// <summary>
        /// Any string is accepted. No format check, such as RegexHelper.IsPhone, runs in this
        /// setter.
        /// </summary>
        public string contactsTel
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _contactsTel; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _contactsTel = value;
                RaisePropertyChanged("contactsTel");
            }
        }
        public string remark
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _remark; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _remark = value;
                RaisePropertyChanged("remark");
            }
        }
        /// <summary>
        /// Kept as a string, so no date conversion or validation happens on assignment.
        /// </summary>
        public string registorTime
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _registorTime; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _registorTime = value;
                RaisePropertyChanged("registorTime");
            }
        }
        /// <summary>
        /// schoolType and schoolType_DisPlay are stored independently: setting one does not update
        /// or notify the other, so a caller that changes one must set both.
        /// </summary>
        public string schoolType
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _schoolType; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _schoolType = value;
                RaisePropertyChanged("schoolType");
            }
        }
        public string schoolType_DisPlay
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _schoolType_DisPlay; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _schoolType_DisPlay = value;
                RaisePropertyChanged("schoolType_DisPlay");
            }
        }
        public string createUser
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _createUser; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _createUser = value;
                RaisePropertyChanged("createUser");
            }
        }
        public string createTime
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _createTime; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _createTime = value;
                RaisePropertyChanged("createTime");
            }
        }
        public string modifyUser
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _modifyUser; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _modifyUser = value;
                RaisePropertyChanged("modifyUser");
            }
        }
        public string modifyTime
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _modifyTime; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _modifyTime = value;
                RaisePropertyChanged("modifyTime");
            }
        }
        /// <summary>
        /// Only the string is stored; nothing here loads or checks what it refers to.
        /// </summary>
        public string schoolLogo
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _schoolLogo; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _schoolLogo = value;
                RaisePropertyChanged("schoolLogo");
            }
        }
        /// <summary>
        /// A plain string; this class never compares it with the current time.
        /// </summary>
        public string validDate
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _validDate; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _validDate = value;
                RaisePropertyChanged("validDate");
            }
        }
        /// <summary>
        /// An int that defaults to 0. No code here gives meaning to particular values.
        /// </summary>
        public int state
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _state; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _state = value;
                RaisePropertyChanged("state");
            }
        }
        /// <summary>
        /// innerIP and outerIP are stored as given, with no address parsing or format check.
        /// </summary>
        public string innerIP
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _innerIP; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _innerIP = value;
                RaisePropertyChanged("innerIP");
            }
        }
        public string outerIP
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _outerIP; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _outerIP = value;
                RaisePropertyChanged("outerIP");
            }
        }
        public string addUserName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _addUserName; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _addUserName = value;
                RaisePropertyChanged("addUserName");
            }
        }
        /// <summary>
        /// The whole list is kept in one string. Splitting or interpreting it is left to the code
        /// that reads the property.
        /// </summary>
        public string classList
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
get { return _classList; }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
set
            {
                _classList = value;
                // Same store-then-notify order as the other setters, with the lowercase name
                // matching the property.
                RaisePropertyChanged("classList");
            }
        }
        #endregion
    }
}

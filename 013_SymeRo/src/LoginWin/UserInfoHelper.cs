/*
 * A bindable holder for the signed-in user's profile: name, local avatar path, grade, subject,
 * school name, school id and an avatar address. Each setter stores the value and then raises
 * PropertyChanged under its own property name through the inherited RaisePropertyChanged, so WPF
 * bindings refresh. No setter validates input or compares it with the current value; assigning the
 * same value still notifies. SchoolId is the only numeric field and starts at 0 until set.
 */
namespace SymeRo.LoginWin
{
    public class UserInfoHelper : NotificationObject
    {
        private string _userName;
        private string _userImgLocal;
        private string _userGrade;
        private string _userSubject;
        private string _userSchool;
        /// <summary>
        /// Defaults to 0 before any assignment, so a view cannot tell an unset school from one
        /// whose id is 0.
        /// </summary>
        private int _schoolId;
        private string _headAddress;

        /// <summary>
        /// 用户姓名
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                // The literal must match the property name exactly; otherwise bound views do not
                // update and no error is raised.
                this.RaisePropertyChanged("UserName");
            }
        }

        /// <summary>
        /// 用户头像本地地址
        /// </summary>
        public string UserImgLocal
        {
            // UserImgLocal and HeadAddress are separate fields with separate notifications;
            // updating one does not refresh bindings on the other.
            get { return _userImgLocal; }
            set
            {
                _userImgLocal = value;
                this.RaisePropertyChanged("UserImgLocal");
            }
        }

        /// <summary>
        ///  用户年级
        /// </summary>
        public string UserGrade
        {
            get { return _userGrade; }
            set
            {
                _userGrade = value;
                this.RaisePropertyChanged("UserGrade");
            }
        }

        /// <summary>
        /// 用户学科
        /// </summary>
        public string UserSubject
        {
            get { return _userSubject; }
            set
            {
                _userSubject = value;
                this.RaisePropertyChanged("UserSubject");
            }
        }

        /// <summary>
        /// 用户所属学校名
        /// </summary>
        public string UserSchool
        {
            get { return _userSchool; }
            set
            {
                _userSchool = value;
                this.RaisePropertyChanged("UserSchool");
            }
        }


        /// <summary>
        /// 用户所属学校id
        /// </summary>
        public int SchoolId
        {
            get { return _schoolId; }
            set
            {
               _schoolId = value;
                // Raised even when the same id is assigned again, because the setter never
                // compares old and new values.
                this.RaisePropertyChanged("SchoolId");
            }
        }

        /// <summary>
        /// 头像长连接地址
        /// </summary>
        public string HeadAddress
        {
            get { return _headAddress; }
            set
            {
                _headAddress = value;
                // The stored string is not checked or normalized; null and empty values pass
                // straight to bound views.
                this.RaisePropertyChanged("HeadAddress");
            }
        }
    }
}

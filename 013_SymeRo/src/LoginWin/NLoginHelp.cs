/*
 * Defines two data-holder classes whose properties each keep a private backing field. The getter
 * returns the field unchanged, and the setter writes it and then calls the inherited
 * RaisePropertyChanged with a string that Base64Util.Decrypt produces from a fixed literal. No
 * property reads or writes another, so they can be assigned in any order and share no state beyond
 * their own field. Nothing is validated or converted, so unset strings read as null and unset ints
 * as 0.
 */
namespace SymeRo.LoginWin
{
    #region
    /// <summary>
    /// Holds a single entry, not a collection: two integer keys and a name, each of which notifies
    /// on assignment through the inherited call.
    /// </summary>
    public class SchoolList : NotificationObject
    {
        /// <summary>
        /// Starts at 0, so a default-constructed instance cannot be told apart from one whose Id
        /// was set to 0.
        /// </summary>
        private int _id;
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                // The field is written before notifying, so a listener that reads Id during the
                // call already sees the new value; swapping these two lines would hand listeners
                // the old one.
                _id = value;
                // The literal is decoded again on every assignment, and the call runs even when
                // the value is unchanged, so setting Id to 5 twice notifies twice. The literal
                // does not depend on the property's declared name, so renaming the property leaves
                // what listeners receive unchanged unless the literal is edited too.
                this.RaisePropertyChanged(Base64Util.Decrypt("SWQ="));
            }
        }
        /// <summary>
        /// Kept separate from Id; the two integers are never compared or kept in step here, so
        /// keeping them consistent is up to the caller.
        /// </summary>
        private int _Schoolid;
        public int SchoolId
        {
            get
            {
                return _Schoolid;
            }
            set
            {
                _Schoolid = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("U2Nob29sSWQ="));
            }
        }

        /// <summary>
        /// Accepts null and empty strings without checks, and stays null until first assigned.
        /// </summary>
        private string _Schoolname;
        public string SchoolName
        {
            get
            {
                return _Schoolname;
            }
            set
            {
                // Uses the same write-then-notify order as the other setters, so bound readers see
                // the stored name.
                _Schoolname = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("U2Nob29sTmFtZQ=="));
            }
        }
    }
    /// <summary>
    /// Flat holder for one courseware item made entirely of string properties, even those whose
    /// names suggest counts, times or identifiers. Values are stored exactly as passed, so any
    /// parsing or formatting is left to the code that fills or reads them.
    /// </summary>
    public class OnlineCoursewareHelper : NotificationObject
    {
        /// <summary>
        /// Every backing field in this class is a string that stays null until its setter runs.
        /// </summary>
        private string _onlineCoursewareID;
        public string OnlineCoursewareID
        {
            get
            {
                return _onlineCoursewareID;
            }
            set
            {
                _onlineCoursewareID = value;
                // As in every setter here, the notification name comes from a decoded literal, so
                // it has to be kept in step with the property by hand.
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZUlE"));
            }
        }
        private string _onlineCoursewareRName;
        public string OnlineCoursewareRName
        {
            get
            {
                return _onlineCoursewareRName;
            }
            set
            {
                _onlineCoursewareRName = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVJOYW1l"));
            }
        }
        private string _onlineCoursewareRType;
        public string OnlineCoursewareRType
        {
            get
            {
                return _onlineCoursewareRType;
            }
            set
            {
                _onlineCoursewareRType = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVJUeXBl"));
            }
        }
        private string _onlineCoursewareMTypeID;
        public string OnlineCoursewareMTypeID
        {
            get
            {
                return _onlineCoursewareMTypeID;
            }
            set
            {
                _onlineCoursewareMTypeID = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZU1UeXBlSUQ="));
            }
        }
        private string _onlineCoursewareFileID;
        public string OnlineCoursewareFileID
        {
            get
            {
                return _onlineCoursewareFileID;
            }
            set
            {
                _onlineCoursewareFileID = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZUZpbGVJRA=="));
            }
        }
        /// <summary>
        /// A URL stored as plain text; nothing here checks its form or fetches it.
        /// </summary>
        private string _onlineCoursewareThumbURL;
        public string OnlineCoursewareThumbURL
        {
            get
            {
                return _onlineCoursewareThumbURL;
            }
            set
            {
                _onlineCoursewareThumbURL = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVRodW1iVVJM"));
            }
        }
        private string _onlineCoursewareCollection;
        /// <summary>
        /// Declared with a lowercase first letter, unlike the other properties, so bindings or
        /// reflection that look it up by name must use this exact spelling.
        /// </summary>
        public string onlineCoursewareCollection
        {
            get
            {
                return _onlineCoursewareCollection;
            }
            set
            {
                _onlineCoursewareCollection = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZUNvbGxlY3Rpb24="));
            }
        }
        private string _onlineCoursewareURL;
        public string OnlineCoursewareURL
        {
            get
            {
                return _onlineCoursewareURL;
            }
            set
            {
                _onlineCoursewareURL = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVVSTA=="));
            }
        }
        private string _onlineCoursewareSource;
        public string OnlineCoursewareSource
        {
            get
            {
                return _onlineCoursewareSource;
            }
            set
            {
                _onlineCoursewareSource = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVNvdXJjZQ=="));
            }
        }
        private string _onlineCoursewareState;
        public string OnlineCoursewareState
        {
            get
            {
                return _onlineCoursewareState;
            }
            set
            {
                _onlineCoursewareState = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVN0YXRl"));
            }
        }
        private string _onlineCoursewareSchoolID;
        /// <summary>
        /// A string here, unlike SchoolList.SchoolId, which is an int, so matching the two requires
        /// converting one side.
        /// </summary>
        public string OnlineCoursewareSchoolID
        {
            get
            {
                return _onlineCoursewareSchoolID;
            }
            set
            {
                _onlineCoursewareSchoolID = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVNjaG9vbElE"));
            }
        }
        private string _onlineCoursewareCreateUser;
        public string OnlineCoursewareCreateUser
        {
            get
            {
                return _onlineCoursewareCreateUser;
            }
            set
            {
                _onlineCoursewareCreateUser = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZUNyZWF0ZVVzZXI="));
            }
        }
        private string _onlineCoursewareCreateTime;
        /// <summary>
        /// Held as text with no date parsing, so its format is whatever the source supplied, and
        /// sorting on it compares characters, not times.
        /// </summary>
        public string OnlineCoursewareCreateTime
        {
            get
            {
                return _onlineCoursewareCreateTime;
            }
            set
            {
                _onlineCoursewareCreateTime = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZUNyZWF0ZVRpbWU="));
            }
        }
        private string _onlineCoursewareModifyUser;
        public string OnlineCoursewareModifyUser
        {
            get
            {
                return _onlineCoursewareModifyUser;
            }
            set
            {
                _onlineCoursewareModifyUser = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZU1vZGlmeVVzZXI="));
            }
        }
        private string _onlineCoursewareModifyTime;
        public string OnlineCoursewareModifyTime
        {
            get
            {
                return _onlineCoursewareModifyTime;
            }
            set
            {
                _onlineCoursewareModifyTime = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZU1vZGlmeVRpbWU="));
            }
        }
        private string _onlineCoursewareRemark;
        public string OnlineCoursewareRemark
        {
            get
            {
                return _onlineCoursewareRemark;
            }
            set
            {
                _onlineCoursewareRemark = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVJlbWFyaw=="));
            }
        }
        private string _onlineCoursewareSubjectID;
        public string OnlineCoursewareSubjectID
        {
            get
            {
                return _onlineCoursewareSubjectID;
            }
            set
            {
                _onlineCoursewareSubjectID = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVN1YmplY3RJRA=="));
            }
        }
        private string _onlineCoursewareGradeID;
        public string OnlineCoursewareGradeID
        {
            get
            {
                return _onlineCoursewareGradeID;
            }
            set
            {
                _onlineCoursewareGradeID = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZUdyYWRlSUQ="));
            }
        }
        private string _onlineCoursewarePressID;
        public string OnlineCoursewarePressID
        {
            get
            {
                return _onlineCoursewarePressID;
            }
            set
            {
                _onlineCoursewarePressID = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVByZXNzSUQ="));
            }
        }
        private string _onlineCoursewareClickCount;
        /// <summary>
        /// Held as text, so ordering compares characters: "10" sorts before "9" because "1"
        /// precedes "9", and arithmetic needs an explicit conversion first.
        /// </summary>
        public string OnlineCoursewareClickCount
        {
            get
            {
                return _onlineCoursewareClickCount;
            }
            set
            {
                _onlineCoursewareClickCount = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZUNsaWNrQ291bnQ="));
            }
        }
        private string _onlineCoursewareSlideImg;
        public string OnlineCoursewareSlideImg
        {
            get
            {
                return _onlineCoursewareSlideImg;
            }
            set
            {
                _onlineCoursewareSlideImg = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVNsaWRlSW1n"));
            }
        }
        private string _onlineCoursewareAddUserName;
        /// <summary>
        /// Set independently of OnlineCoursewareCreateUser and OnlineCoursewareModifyUser, so the
        /// names and user fields can disagree if only some are assigned.
        /// </summary>
        public string OnlineCoursewareAddUserName
        {
            get
            {
                return _onlineCoursewareAddUserName;
            }
            set
            {
                _onlineCoursewareAddUserName = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZUFkZFVzZXJOYW1l"));
            }
        }
        private string _onlineCoursewareEditUserName;
        public string OnlineCoursewareEditUserName
        {
            get
            {
                return _onlineCoursewareEditUserName;
            }
            set
            {
                _onlineCoursewareEditUserName = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZUVkaXRVc2VyTmFtZQ=="));
            }
        }
        private string _onlineCoursewarePressName;
        public string OnlineCoursewarePressName
        {
            get
            {
                return _onlineCoursewarePressName;
            }
            set
            {
                _onlineCoursewarePressName = value;
                // Set independently of OnlineCoursewarePressID, so the name and the ID can
                // describe different items if only one of them is updated.
                this.RaisePropertyChanged(Base64Util.Decrypt("T25saW5lQ291cnNld2FyZVByZXNzTmFtZQ=="));
            }
        }
    }
    #endregion
}

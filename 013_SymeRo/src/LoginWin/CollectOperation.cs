/*
 * Holds one collected resource record for data binding and JSON. Json.NET reads and writes the
 * private fields under the JSON names in their attributes, while the public properties raise
 * change notifications through NotificationObject. A value that Json.NET puts into a field does
 * not pass through a setter, so it raises no notification and a null stays null. Only the string
 * setters turn null into an empty string.
 */
using Newtonsoft.Json;

namespace SymeRo.LoginWin
{
    public class CollectOperation : NotificationObject
    {
        /// <summary>
        /// Each attribute binds the field to the named JSON key, so renaming a field does not
        /// change the JSON, but changing the attribute text does.
        /// </summary>
        [JsonProperty("ID")]
        private string _id;
        [JsonProperty("ResID")]
        private int _resID;
        [JsonProperty("RType")]
        private int _rType;
        [JsonProperty("SchoolID")]
        private string _schoolID;
        [JsonProperty("CreateUser")]
        private string _createUser;
        [JsonProperty("CreateTime")]
        private string _createTime;
        [JsonProperty("Remark")]
        private string _remark;
        /// <summary>
        /// The IsCollection key is held as a string, not a bool, so whatever text the JSON carries
        /// is kept as given.
        /// </summary>
        [JsonProperty("IsCollection")]
        private string _collection;
        [JsonProperty("RName")]
        private string _rName;
        [JsonProperty("PressName")]
        private string _pressName;
        [JsonProperty("GradeName")]
        private string _GradeName;
        [JsonProperty("ThumbURL")]
        private string _thumbURL;
        [JsonProperty("URL")]
        private string _url;
        [JsonProperty("ClickCount")]
        private int _clickCount;
        
        /// <summary>
        /// The setter stores the value and raises the notification before it swaps null or empty
        /// for "". A listener that reads Id inside the notification can therefore still see null.
        /// Every string property below follows the same order.
        /// </summary>
        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                this.RaisePropertyChanged("Id");
                //判空
                if (string.IsNullOrEmpty(value))
                {
                    _id = "";
                }
            }
        }
        /// <summary>
        /// Int properties have no empty check; the notification is raised after every assignment,
        /// even when the value is unchanged.
        /// </summary>
        public int Resid
        {
            get { return _resID; }
            set
            {
                _resID = value;
                this.RaisePropertyChanged("Resid");
            }
        }
        public int Rtype
        {
            get { return _rType; }
            set
            {
                _rType = value;
                RaisePropertyChanged("Rtype");
            }
        }
        public string Schoolid
        {
            get { return _schoolID; }
            set
            {
                _schoolID = value;
                this.RaisePropertyChanged("Schoolid");
                //判空
                if (string.IsNullOrEmpty(value))
                {
                    _schoolID = "";
                }
            }
        }

        public string Createuser
        {
            get { return _createUser; }
            set
            {
                _createUser = value;
                RaisePropertyChanged("Createuser");
                //判空
                if (string.IsNullOrEmpty(value))
                {
                    _createUser = "";
                }
            }
        }
        public string Createtime
        {
            get { return _createTime; }
            set
            {
                _createTime = value;
                RaisePropertyChanged("Createtime");
                //判空
                if (string.IsNullOrEmpty(value))
                {
                    _createTime = "";
                }
            }
        }
        public string ReMark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                RaisePropertyChanged("ReMark");
                //判空
                if (string.IsNullOrEmpty(value))
                {
                    _remark = "";
                }
            }
        }
        public string Collection
        {
            get { return _collection; }
            set
            {
                _collection = value;
                RaisePropertyChanged("Collection");
                //判空
                if (string.IsNullOrEmpty(value))
                {
                    _collection = "";
                }
            }
        }
        public string Rname
        {
            get { return _rName; }
            set
            {
                _rName = value;
                RaisePropertyChanged("Rname");
                //判空
                if (string.IsNullOrEmpty(value))
                {
                    _rName = "";
                }
            }
        }
        /// <summary>
        /// The notification name is the property's exact lowercase name, so any binding must use
        /// that spelling to be refreshed.
        /// </summary>
        public string pressname
        {
            get { return _pressName; }
            set
            {
                _pressName = value;
                RaisePropertyChanged("pressname");
                //判空
                if (string.IsNullOrEmpty(value))
                {
                    _pressName = "";
                }
            }
        }
        public string gradeName
        {
            get { return _GradeName; }
            set
            {
                _GradeName = value;
                RaisePropertyChanged("gradeName");
                //判空
                if (string.IsNullOrEmpty(value))
                {
                    _GradeName = "";
                }
            }
        }
        public string ThumbUrl
        {
            get { return _thumbURL; }
            set
            {
                _thumbURL = value;
                this.RaisePropertyChanged("ThumbUrl");
                //判空
                if (string.IsNullOrEmpty(value))
                {
                    _thumbURL = "";
                }
            }
        }
        public string url
        {
            get { return _url; }
            set
            {
                _url = value;
                this.RaisePropertyChanged("url");
                //判空
                if (string.IsNullOrEmpty(value))
                {
                    _url = "";
                }
            }
        }
        public int Clickcount
        {
            get { return _clickCount; }
            set
            {
                _clickCount = value;
                this.RaisePropertyChanged("Clickcount");
            }
        }
        /// <summary>
        /// The int fields get 0, which is already their default; the string fields stay null until
        /// a setter or the JSON fills them.
        /// </summary>
        public CollectOperation() {
            _resID = 0;
            _rType = 0;
            _clickCount = 0;
        }
    }
}

/*
 * A bindable record for one courseware entry, in the shape of a favourites list item. It holds a
 * title, source, author, thumbnail, package location, an introduction and a collected state, all
 * as strings. Every property except Id calls the inherited RaisePropertyChanged with its own name
 * when assigned, so WPF bindings refresh. No setter compares the old and new values, so assigning
 * the same value still raises the notification. Nothing here validates, parses or converts values;
 * callers fill the fields, and views read them through bindings.
 */
namespace SymeRo.LoginWin
{
    public class CollectHelper : NotificationObject
    {
        private string _id;
        /// <summary>
        /// 缩略图地址
        /// </summary>
        private string _thumbURL;
        /// <summary>
        /// Backing field for Address, whose summary calls it an md5 tag rather than a location; the
        /// code treats it only as an opaque string.
        /// </summary>
        private string _address;
        private string _subjects;
        private string _publishingHouse;
        private string _viewCount;
        private string _saidName;
        private string _author;
        /// <summary>
        /// Collected state kept as text rather than a bool, so bindings and triggers must compare
        /// it against whatever string the caller stores.
        /// </summary>
        private string _IsCollection;
        /// <summary>
        /// 介绍
        /// </summary>
        private string _coursewareIntroduce;
        /// <summary>
        /// 资源包地址
        /// </summary>
        private string _coursewareIwb;
        /// <summary>
        /// 缩略图地址
        /// </summary>
        private string _coursewareSlideImg;

        /// <summary>
        /// 课件Id
        /// </summary>
        public string Id
        {
            get { return _id; }
            // The Id setter raises no change notification, unlike every other setter here, so a
            // view bound to Id keeps the old value if Id is changed after binding.
            set { _id = value; }
        }

        /// <summary>
        /// 缩略图地址
        /// </summary>
        public string ThumbURL
        {
            get { return _thumbURL; }
            set
            {
                _thumbURL = value;
                // The string passed must match the property name exactly; if the property is
                // renamed and the literal is not, bound views silently stop updating.
                this.RaisePropertyChanged("ThumbURL");
            }
        }

        /// <summary>
        /// 描述：课件md5标签
        /// </summary>
        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                this.RaisePropertyChanged("Address");
            }
        }

        /// <summary>
        /// 课件名称
        /// </summary>
        public string Subjects
        {
            get { return _subjects; }
            set
            {
                _subjects = value;
                this.RaisePropertyChanged("Subjects");
            }
        }

        /// <summary>
        /// 课件来源
        /// </summary>
        public string PublishingHouse
        {
            get { return _publishingHouse; }
            set
            {
                _publishingHouse = value;
                this.RaisePropertyChanged("PublishingHouse");
            }
        }

        /// <summary>
        /// 收藏课件数量
        /// </summary>
        public string ViewCount
        {
            get { return _viewCount; }
            set
            {
                _viewCount = value;
                // Held as text, so no numeric check or arithmetic happens here; whatever string
                // the caller assigns is shown as given, including null.
                this.RaisePropertyChanged("ViewCount");
            }
        }

        /// <summary>
        /// 课件作者
        /// </summary>
        public string SaidName
        {
            get { return _saidName; }
            set
            {
                _saidName = value;
                this.RaisePropertyChanged("SaidName");
            }
        }

        /// <summary>
        /// 课件修改者
        /// </summary>
        public string Author
        {
            get { return _author; }
            set
            {
                _author = value;
                this.RaisePropertyChanged("Author");
            }
        }

        /// <summary>
        /// 课件收藏状态
        /// </summary>
        public string IsCollection
        {
            get { return _IsCollection; }
            set
            {
                _IsCollection = value;
                this.RaisePropertyChanged("IsCollection");
            }
        }

        /// <summary>
        /// 介绍
        /// </summary>
        public string CoursewareIntroduce
        {
            get { return _coursewareIntroduce; }
            set
            {
                _coursewareIntroduce = value;
                this.RaisePropertyChanged("CoursewareIntroduce");
            }
        }

        /// <summary>
        /// iwb资源包地址
        /// </summary>
        public string CoursewareIwb
        {
            get { return _coursewareIwb; }
            set
            {
                _coursewareIwb = value;
                this.RaisePropertyChanged("CoursewareIwb");
            }
        }

        /// <summary>
        /// 缩略图地址
        /// </summary>
        public string CoursewareSlideImg
        {
            get { return _coursewareSlideImg; }
            set
            {
                _coursewareSlideImg = value;
                // Separate from ThumbURL even though both carry the same summary; each has its own
                // field and notification, so updating one does not refresh bindings on the other.
                this.RaisePropertyChanged("CoursewareSlideImg");
            }
        }
    }
}

/*
 * Holds one element's descriptive data as string properties, read through the NotificationObject
 * base. Every value, including numeric-looking ones such as Ordinal, Melting, Boiling and Density,
 * is kept as text with no parsing or checks, so null, empty or unit-bearing strings are stored
 * exactly as given. Setters only assign their backing field and raise no PropertyChanged event
 * from this class.
 */
namespace Chemistry.Class
{
    public class ChemicalElement : NotificationObject
    {
        private string _id;
        public string Id
        {
            get { return _id; }
            set
            {
                // Only the field changes; for a bound view to refresh, a caller must raise
                // PropertyChanged with the name "Id", and the same holds for every setter below.
                _id = value;
            }
        }
        private string _elementName;
        public string ElementName
        {
            get { return _elementName; }
            set
            {
                _elementName = value;
            }
        }
        private string _py;
        public string PY
        {
            get { return _py; }
            set
            {
                _py = value;
            }
        }
        private string _english;
        public string English
        {
            get { return _english; }
            set
            {
                _english = value;
            }
        }
        private string _symbol;
        public string Symbol
        {
            get { return _symbol; }
            set
            {
                _symbol = value;
            }
        }
        /// <summary>
        /// Ordinal is text, so any comparison of it goes by characters: "10" sorts before "2"
        /// unless it is converted to a number first.
        /// </summary>
        private string _ordinal;
        public string Ordinal
        {
            get { return _ordinal; }
            set
            {
                _ordinal = value;
            }
        }
        private string _quality;
        public string Quality
        {
            get { return _quality; }
            set
            {
                _quality = value;
            }
        }
        private string _melting;
        public string Melting
        {
            get { return _melting; }
            set
            {
                _melting = value;
            }
        }
        private string _chineseName;
        public string ChineseName
        {
            get { return _chineseName; }
            set
            {
                _chineseName = value;
            }
        }
        private string _boiling;
        public string Boiling
        {
            get { return _boiling; }
            set
            {
                _boiling = value;
            }
        }
        private string _density;
        public string Density
        {
            get { return _density; }
            set
            {
                _density = value;
            }
        }
        /// <summary>
        /// BaiduId and Image are held as plain strings; nothing here resolves or loads them.
        /// </summary>
        private string _baiduId;
        public string BaiduId
        {
            get { return _baiduId; }
            set
            {
                _baiduId = value;
            }
        }
        private string _img;
        public string Image
        {
            get { return _img; }
            set
            {
                _img = value;
            }
        }
        /// <summary>
        /// Like every property here, Particulars and Formula accept any string, null included, with
        /// no length limit.
        /// </summary>
        private string _particulars;
        public string Particulars
        {
            get { return _particulars; }
            set
            {
                _particulars = value;
            }
        }
        private string _formula;
        public string Formula
        {
            get { return _formula; }
            set
            {
                _formula = value;
            }
        }
    }
}

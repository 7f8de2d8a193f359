
/*
 * Holds a bindable file name whose setter raises a change notification and only then turns null
 * into an empty string.
 */
namespace SymeRo.LoginWin
{
    /// <summary>
    /// 操作数据源
    /// </summary>
    public class Operation : NotificationObject
    {
        private string _fileName;
        public string fileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                RaisePropertyChanged("fileName");
                // This runs after the notification, so handlers that read fileName during it still
                // see null.
                if (string.IsNullOrEmpty(value))
                {
                    _fileName = "";
                }
            }
        }
    }
}

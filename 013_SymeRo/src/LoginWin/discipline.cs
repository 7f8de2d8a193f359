/*
 * Defines a data holder with two string properties and one int property. Each setter stores the
 * value and then calls the inherited RaisePropertyChanged with a name decoded by
 * Base64Util.Decrypt.
 */
using SymeRo;
using SymeRo.LoginWin;
namespace SymeRo.LoginWin
{
    public class discipline : NotificationObject
    {
        private string _identificationid;
        public string IdentificationId
        {
            get
            {
                return _identificationid;
            }
            set
            {
                _identificationid = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("aWRlbnRpZmljYXRpb25pZA=="));
            }
        }
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("bmFtZQ=="));
            }
        }

        /// <summary>
        /// Starts at 0 until assigned, so a 0 cannot be told apart from an unset value.
        /// </summary>
        private int _lineID;
        public int LineID
        {
            get
            {
                return _lineID;
            }
            set
            {
                _lineID = value;
                this.RaisePropertyChanged(Base64Util.Decrypt("bGluZUlk"));
            }
        }
    }
}

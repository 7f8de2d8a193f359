/*
 * Holds a JSON result made of a total plus rows of CollectOperation. Newtonsoft.Json reads and
 * writes the private fields directly, so the public properties are marked to be skipped.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Newtonsoft.Json;
using DrawView_CommonLib;

namespace SymeRo.LoginWin
{
    public class NewJsonFormat : NotificationObject
    {
        [JsonProperty("total")]
        private string _total;
        [JsonProperty("rows")]
        private List<CollectOperation> _rows;
        [JsonIgnore]
        public string total
        {
            get { return _total; }
            set
            {
                _total = value;
                RaisePropertyChanged("total");
                // A null or empty total is stored as an empty string, after the change
                // notification has been raised.
                if (string.IsNullOrEmpty(value))
                {
                    _total = "";
                }
            }
        }
        [JsonIgnore]
        public List<CollectOperation> rows
        {
            get { return _rows; }
            set { _rows = value; }
        }
    }
   
}

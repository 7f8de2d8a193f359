/*
 * Plain data holders with no logic, shaped for JSON mapping through Newtonsoft.Json. Vote keeps
 * its payload as a raw string, while VoteResult has the same message and success members but a
 * typed array of option and number pairs.
 */
using Newtonsoft.Json;

namespace DrawView_CommonLib {
    public class JsonData {
        public bool IsSucceed;
        public string Message;
        public string StatusCode;
        public string data;
    }

    public class Vote {
        //回傳的訊息
        public string Message {
            get;set;
        }

        //是否成功
        public bool IsSucceed {
            get;set;
        }

        //實際回傳的資料,字串需再轉換成JSON格式解析
        public string Entity {
            get; set;
        }
    }

    public class VoteResult {
        //回傳的訊息
        public string Message {
            get; set;
        }

        //是否成功
        public bool IsSucceed {
            get; set;
        }

        /// <summary>
        /// Defaults to null until set, so check it before iterating.
        /// </summary>
        public Data[] Entity {
            get; set;
        }
    }

    public class Data {
        public string option {
            get; set;
        }

        /// <summary>
        /// Held as text, so it must be converted before any arithmetic.
        /// </summary>
        public string number {
            get; set;
        }
    }

    //遊戲區域
    public class GameClass {
        public string name {
            get; set;
        }

        public string name_en {
            get; set;
        }

        public string icon {
            get; set;
        }

        public string address {
            get; set;
        }
    }

  
}

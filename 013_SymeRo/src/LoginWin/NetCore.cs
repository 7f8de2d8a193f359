/*
 * Reports whether Windows considers the machine online by calling the wininet
 * InternetGetConnectedState function.
 */
using System.Windows.Controls;
using Newtonsoft.Json;
using System.Xml.Serialization;
using DrawView_CommonLib;
using System.Runtime.InteropServices;

namespace SymeRo.LoginWin
{
    public class NetCore
    {
        /// <summary>  
        /// 判断是否联网  
        /// </summary>  
        /// <returns></returns>  
        [DllImport("wininet", EntryPoint = "InternetGetConnectedState")]
        extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);
       
        /// <summary>  
        /// 是否连接网络  
        /// </summary>  
        /// <returns></returns>
        public static bool IsConnectedInternet()
        {
            int i = 0;
            // The connection flags written to i are discarded, and only the function's boolean
            // result is returned.
            if (InternetGetConnectedState(out i, 0)) { return true; } else { return false; };
        }
    }
}

/*
 * Checks for a registry subkey under the current user's hive; WpsExistsRegedit returns true when
 * that subkey opens and false otherwise.
 */
using System.Security.Cryptography.X509Certificates;

namespace SymeRo.SaveOpen
{
    public class ExistsRegedit
    {

        /// <summary>
        /// 检测是否存在WPS
        /// </summary>
        /// <returns></returns>
        public static bool WpsExistsRegedit()
        {
            //检测加载项注册表 
            Microsoft.Win32.RegistryKey hkml = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey software = hkml.OpenSubKey(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(47132));
            // OpenSubKey returns null when the subkey is missing, so this null check alone decides
            // the result.
            if (software != null)
            {
                string testWps = software.GetValue(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(47218))?.ToString();
                return true;
            }
            else
            {
                return false;
            }


        }
    }


}

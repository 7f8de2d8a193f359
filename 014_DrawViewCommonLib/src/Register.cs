using System;
using System.Security.Cryptography;
using System.Windows;
using System.Management;
namespace DrawView_CommonLib
{
    /// <summary>
    /// Marked serializable so the whole registration record can be stored and read back.
    /// </summary>
    [Serializable]
    public class Register
    {
        /// <summary>
        /// Registration customer name
        /// </summary>
        public string Name;
        /// <summary>
        /// Registration secret key
        /// </summary>
        public string Keys;
        /// <summary>
        /// Installation time
        /// </summary>
        public DateTime InstalledTime;
        /// <summary>
        /// whether to register
        /// </summary>
        public bool IsUsed;

        /// <summary>
        /// Registration information
        /// </summary>
        public Register()
        {
            this.Name = string.Empty;
            this.Keys = string.Empty;
            DateTime MinValue = System.DateTime.MinValue;
            // Formats DateTime.MinValue and parses it back in the current culture, which gives
            // MinValue again; a never-set install time stays at year 1.
            this.InstalledTime = Convert.ToDateTime(MinValue.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// Gets the remaining days available
        /// </summary>
        public int GetRemainDays(int tryUseDays)
        {
            // Counts whole calendar days, with the install day taking one trial day. With
            // tryUseDays = 30 it gives 29 on the install day, 0 on day 29 and negative after that.
            // With InstalledTime at MinValue the result is a large negative number.
            return (int)(tryUseDays -1 - (DateTime.Now.Date - this.InstalledTime.Date).TotalDays);
        }
    }
}

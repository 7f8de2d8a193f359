/*
 * Holds a file name and a background image path, and can produce a field-by-field duplicate.
 */
using System;

namespace SymeRo.CustomControl
{
    [Serializable]
    public class Setting
    {
        public String FileName;
        public String Page_Bgm_Color;
        public Setting()
        {
            FileName = String.Empty;
            Page_Bgm_Color = "avatar/Background/背景2.bmp";
        }
        /// <summary>
        /// MemberwiseClone copies the two string references, and strings are immutable, so editing
        /// the copy leaves this instance unchanged.
        /// </summary>
        public Setting ShallowCopy()
        {
            return (Setting)this.MemberwiseClone();
        }
    }
}

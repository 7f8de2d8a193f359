using System;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// Texts of QR sharing (QRCodeWin): the time format that names each share's folder, and the
    /// folder the shares are saved under (the desktop), shown before the folder name.
    /// </summary>
    public static class Properties_Resources
    {
        public const string filecreateTimeFormat = "yyyyMMddHHmmss";

        public static readonly string DownloadPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop).Trim() + @"\";
    }
}

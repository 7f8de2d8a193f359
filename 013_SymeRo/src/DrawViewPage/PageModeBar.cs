using SymeRo.CustomCommand;

namespace SymeRo.DrawViewPage
{
    /// <summary>
    /// The page mode the magnifier (visualiser) bar works in; MainWindow adds a page on a device
    /// change only while the current page is in it. No page mode of its own exists, so it is none
    /// of Edit and FullScreen.
    /// </summary>
    public static class PageModeBar
    {
        public static EnumPageMode MagnifierMode = EnumPageMode.None;
    }
}

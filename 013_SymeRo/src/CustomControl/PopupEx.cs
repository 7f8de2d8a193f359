using System.Windows.Controls.Primitives;

namespace WPF_PopupEx
{
    // The popup the menus and tool panels open beside their buttons (IsOpen, Placement,
    // PlacementTarget, StaysOpen, PopupAnimation, AllowsTransparency, offsets: all Popup's own).
    public class PopupEx : Popup
    {
    }
}

// The XAML of these folders maps PopupEx under its own namespace (xmlns:local); each name is the one popup above.
namespace SymeRo.CustomControl
{
    public class PopupEx : WPF_PopupEx.PopupEx { }
}

namespace SymeRo.DrawViewMedia
{
    public class PopupEx : WPF_PopupEx.PopupEx { }
}

namespace SymeRo.TeachingModel
{
    public class PopupEx : WPF_PopupEx.PopupEx { }
}

namespace SymeRo.DrawVote
{
    public class PopupEx : WPF_PopupEx.PopupEx { }
}

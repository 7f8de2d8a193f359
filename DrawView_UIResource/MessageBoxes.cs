using System.Windows;

namespace DrawView_UIResource
{
    /// <summary>Icon of a <see cref="MessageBoxTs"/> message.</summary>
    public enum CMessageBoxIcon
    {
        warning,
    }

    /// <summary>How a message window appears.</summary>
    public enum MessageAnimateStyle
    {
        Show,
    }

    /// <summary>Shows a message with an icon.</summary>
    public static class MessageBoxTs
    {
        public static MessageBoxResult SHowMessage(string message, CMessageBoxIcon icon)
        {
            return MessageBox.Show(message, "", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    /// <summary>Shows an error message.</summary>
    public static class MyMessageError
    {
        public static MessageBoxResult Show(string message, MessageBoxButton button, MessageAnimateStyle style)
        {
            return MessageBox.Show(message, "", button, MessageBoxImage.Error);
        }
    }

    /// <summary>Shows a success message.</summary>
    public static class MyMessageSuccess
    {
        public static MessageBoxResult Show(string message, MessageBoxButton button, MessageAnimateStyle style)
        {
            return MessageBox.Show(message, "", button, MessageBoxImage.Information);
        }
    }
}

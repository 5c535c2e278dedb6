using System.Diagnostics;
using System.Windows;

namespace MPModel.Tools.Wpf
{
    /// <summary>
    /// Modal messages to the user. No window system runs here: the message is written to the
    /// trace and the call returns at once.
    /// </summary>
    public static class MessageBoxTools
    {
        /// <summary>
        /// Shows a message with a caption, buttons and an image.
        /// </summary>
        public static void ShowModal(string message, string caption, EModalMessageBoxButton button, MessageBoxImage image)
        {
            Trace.WriteLine(caption + " (" + image + "): " + message);
        }

        /// <summary>
        /// Shows a message.
        /// </summary>
        public static void ShowModal(string message)
        {
            Trace.WriteLine(message);
        }
    }
}

// Stand-in for the one WPF type the code names (WPF does not run here): the message box icon.
namespace System.Windows
{
    public enum MessageBoxImage
    {
        None = 0,
        Hand = 16,
        Question = 32,
        Exclamation = 48,
        Asterisk = 64
    }
}

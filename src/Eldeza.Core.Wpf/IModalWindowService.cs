using System.Windows;

namespace Eldeza.Core.Wpf;

/// <summary>
/// Shows the plug-in's modal windows over the CAD window: here, message boxes with the user's
/// answer.
/// </summary>
public interface IModalWindowService
{
    MessageBoxResult ShowMessageBox(string messageBoxText, string caption = "",
        MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None);

    /// <summary>
    /// The message box with the given default answer, owned by the given window when there is
    /// one.
    /// </summary>
    MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button,
        MessageBoxImage icon, MessageBoxResult defaultResult, Window? owner);
}

using System.Windows;

namespace Eldeza.Core.Wpf;

/// <summary>
/// Shows the plug-in's message boxes through the modal window service over a window of the plug-in.
/// </summary>
public static class ModalWindowServiceOwnedMessageBoxExtensions
{
    /// <summary>
    /// The message box with an OK button and no icon, owned by <paramref name="owner" />.
    /// </summary>
    public static MessageBoxResult ShowMessageBox(this IModalWindowService modalWindowService, string messageBoxText, string caption, Window? owner)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);

        return modalWindowService.ShowMessageBox(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, owner);
    }

    /// <summary>
    /// The message box with the buttons and no icon, owned by <paramref name="owner" /> when there is one.
    /// </summary>
    public static MessageBoxResult ShowMessageBox(this IModalWindowService modalWindowService, string messageBoxText, string caption,
        MessageBoxButton button, Window? owner)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);

        return modalWindowService.ShowMessageBox(messageBoxText, caption, button, MessageBoxImage.None, MessageBoxResult.None, owner);
    }
}

using System.Windows;

namespace Eldeza.Core.Wpf;

/// <summary>
/// Shows the plug-in's windows through the modal window service over a window of the plug-in.
/// </summary>
public static class ModalWindowServiceOwnedWindowExtensions
{
    /// <summary>
    /// Shows <paramref name="window" /> modally, owned by <paramref name="owner" />; with no owner, by
    /// the main window of the CAD program the plug-in runs in.
    /// </summary>
    /// <returns> The window's dialog result. </returns>
    public static bool? ShowDialogOnOwner(this IModalWindowService modalWindowService, Window window, Window? owner)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(window);

        if (owner is null)
        {
            return modalWindowService.ShowDialogOnOwner(window);
        }

        window.Owner = owner;
        return window.ShowDialog();
    }
}

using System.Windows;
using Ookii.Dialogs.Wpf;

namespace Eldeza.Core.Wpf;

/// <summary>
/// Shows the plug-in's file dialogs through the modal window service, over the window given.
/// </summary>
public static class ModalWindowServiceDialogExtensions
{
    /// <summary>
    /// Shows <paramref name="dialog" /> modally over <paramref name="owner" />.
    /// </summary>
    /// <returns> true when a file was chosen; false or null when the dialog was cancelled. </returns>
    public static bool? ShowDialogOnOwner(this IModalWindowService modalWindowService, VistaOpenFileDialog dialog, Window owner)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(dialog);
        Guard.ThrowIf.Argument.IsNull(owner);

        return dialog.ShowDialog(owner);
    }
}

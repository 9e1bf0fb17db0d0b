using System.IO;
using System.Windows;
using Eldeza.Core.Wpf;
using Ookii.Dialogs.Wpf;

namespace Eldeza.DialogExtensions;

/// <summary>
/// Shows the folder dialog through the modal window service and reads the folder chosen in it.
/// </summary>
public static class VistaFolderBrowserDialogExtensions
{
    /// <summary>
    /// Shows <paramref name="dialog" /> modally over <paramref name="owner" />.
    /// </summary>
    /// <returns> true when a folder was chosen; false or null when the dialog was cancelled. </returns>
    public static bool? ShowDialogOnOwner(this IModalWindowService modalWindowService, VistaFolderBrowserDialog dialog, Window owner)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(dialog);
        Guard.ThrowIf.Argument.IsNull(owner);

        return dialog.ShowDialog(owner);
    }

    /// <summary>
    /// The folder chosen in <paramref name="dialog" />, with whether it exists.
    /// </summary>
    public static SelectedFolderDescriptor GetSelectedFolderDescriptor(this VistaFolderBrowserDialog dialog)
    {
        Guard.ThrowIf.Argument.IsNull(dialog);

        return new SelectedFolderDescriptor(dialog.SelectedPath, Directory.Exists(dialog.SelectedPath));
    }
}

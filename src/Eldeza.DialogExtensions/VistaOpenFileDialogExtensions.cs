using System.IO;
using Eldeza.Core.Wpf;
using Ookii.Dialogs.Wpf;

namespace Eldeza.DialogExtensions;

/// <summary>
/// Shows the open-file dialog through the modal window service and reads the file chosen in it.
/// </summary>
public static class VistaOpenFileDialogExtensions
{
    /// <summary>
    /// Shows <paramref name="dialog" /> modally over the active window.
    /// </summary>
    /// <returns> true when a file was chosen; false or null when the dialog was cancelled. </returns>
    public static bool? ShowDialogOnOwner(this IModalWindowService modalWindowService, VistaOpenFileDialog dialog)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(dialog);

        return dialog.ShowDialog();
    }

    /// <summary>
    /// The file chosen in <paramref name="dialog" />, with whether it exists.
    /// </summary>
    public static SelectedFileDescriptor GetSelectedFileDescriptor(this VistaOpenFileDialog dialog)
    {
        Guard.ThrowIf.Argument.IsNull(dialog);

        return new SelectedFileDescriptor(dialog.FileName, File.Exists(dialog.FileName));
    }

    /// <summary>
    /// The files chosen in <paramref name="dialog" /> (several where it allows several), each with whether it exists.
    /// </summary>
    public static IReadOnlyList<SelectedFileDescriptor> GetSelectedFilesDescriptors(this VistaOpenFileDialog dialog)
    {
        Guard.ThrowIf.Argument.IsNull(dialog);

        return dialog.FileNames.Select(fileName => new SelectedFileDescriptor(fileName, File.Exists(fileName))).ToList();
    }
}

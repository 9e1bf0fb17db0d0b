using System.Diagnostics;
using System.Windows.Forms;

namespace Eldeza.Core.Wpf;

/// <summary>
/// Shows the plug-in's Windows Forms dialogs through the modal window service, over the CAD program's main window.
/// </summary>
public static class ModalWindowServiceCommonDialogExtensions
{
    /// <summary>
    /// Shows <paramref name="dialog" /> modally, owned by the main window of the CAD program the
    /// plug-in runs in.
    /// </summary>
    /// <returns> true when the user confirmed the dialog; false otherwise. </returns>
    public static bool? ShowDialogOnOwner(this IModalWindowService modalWindowService, CommonDialog dialog)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(dialog);
        var owner = new NativeWindow();
        using (var process = Process.GetCurrentProcess())
        {
            owner.AssignHandle(process.MainWindowHandle);
        }

        try
        {
            return dialog.ShowDialog(owner) == DialogResult.OK;
        }
        finally
        {
            owner.ReleaseHandle();
        }
    }
}

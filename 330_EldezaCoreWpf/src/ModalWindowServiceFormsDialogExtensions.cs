using System.Diagnostics;
using System.Windows.Forms;

namespace Eldeza.Core.Wpf;

/// <summary>
/// Shows a Windows Forms dialog (a save file dialog, for one) modal over the CAD window.
/// </summary>
public static class ModalWindowServiceFormsDialogExtensions
{
    /// <summary>
    /// True when the user accepted the dialog, false otherwise.
    /// </summary>
    public static bool? ShowDialogOnOwner(this IModalWindowService modalWindowService, CommonDialog dialog)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(dialog);

        using var process = Process.GetCurrentProcess();
        var owner = new NativeWindow();
        owner.AssignHandle(process.MainWindowHandle);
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

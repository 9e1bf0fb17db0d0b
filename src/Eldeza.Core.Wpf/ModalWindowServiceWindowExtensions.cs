using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;

namespace Eldeza.Core.Wpf;

/// <summary>
/// Shows the plug-in's windows through the modal window service, over the CAD program's main window.
/// </summary>
public static class ModalWindowServiceWindowExtensions
{
    /// <summary>
    /// Shows <paramref name="window" /> modally, owned by the main window of the CAD program the
    /// plug-in runs in.
    /// </summary>
    /// <returns> The window's dialog result. </returns>
    public static bool? ShowDialogOnOwner(this IModalWindowService modalWindowService, Window window)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(window);

        using (var process = Process.GetCurrentProcess())
        {
            new WindowInteropHelper(window).Owner = process.MainWindowHandle;
        }

        return window.ShowDialog();
    }
}

using System.Windows;
using System.Windows.Threading;

namespace Eldeza.Core.Wpf;

/// <summary>
/// Shows a non-modal window and waits for it. Written from Eldeza.CadAutomaticTraceRouting.Commands's automatic trace routing view model, which calls it.
/// </summary>
public static class NonModalWindowServiceExtensions
{
    /// <summary>
    /// Shows the window, owned by the CAD window, and returns once it is closed; the calling thread's dispatcher runs
    /// meanwhile, so the CAD window and the shown one stay usable.
    /// </summary>
    public static void ShowOnOwnerAndWaitUntilClose(this INonModalWindowService windowService, Window window)
    {
        Guard.ThrowIf.Argument.IsNull(windowService, nameof(windowService));
        Guard.ThrowIf.Argument.IsNull(window, nameof(window));

        var frame = new DispatcherFrame();
        window.Closed += (_, _) => frame.Continue = false;
        windowService.ShowOnOwner(window);
        Dispatcher.PushFrame(frame);
    }
}

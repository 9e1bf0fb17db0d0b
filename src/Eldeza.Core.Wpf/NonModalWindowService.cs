/*
 * Shows plug-in windows without waiting for them to close. Each window is owned by the CAD main
 * window, using the handle the injected provider gives at the moment of each call.
 */
using System.Windows;
using System.Windows.Interop;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Core.Wpf;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NonModalWindowService : INonModalWindowService
{
    private readonly IConcurrentRootWindowHandleProvider _rootWindowHandleProvider;

    public NonModalWindowService(IConcurrentRootWindowHandleProvider rootWindowHandleProvider)
    {
        Guard.ThrowIf.Argument.IsNull(rootWindowHandleProvider, nameof(rootWindowHandleProvider));
        _rootWindowHandleProvider = rootWindowHandleProvider;
    }

    public void ShowOnOwner(Window window)
    {
        Guard.ThrowIf.Argument.IsNull(window, nameof(window));

        // The CAD window is no WPF window, so it owns the window through its handle.
        _ = new WindowInteropHelper(window) { Owner = _rootWindowHandleProvider.Ptr };
        // Ownership is set before the window appears, so it is shown over the CAD window from the
        // start; while the provider gives zero, the window has no owner.
        window.Show();
    }
}

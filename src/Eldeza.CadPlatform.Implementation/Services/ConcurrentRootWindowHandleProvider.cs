using System.Diagnostics;
using Eldeza.Core;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadPlatform.Implementation.Services;

/// <summary>
/// The plug-in runs inside the CAD program's process, so the root window is that process's main
/// window. The handle is read on each call: the main window may appear, or be recreated, after
/// the plug-in has started.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentRootWindowHandleProvider : IConcurrentRootWindowHandleProvider
{
    public nint Ptr
    {
        get
        {
            using var process = Process.GetCurrentProcess();
            return process.MainWindowHandle;
        }
    }
}

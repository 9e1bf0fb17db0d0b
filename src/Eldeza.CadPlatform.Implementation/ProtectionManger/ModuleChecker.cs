using System.Runtime.InteropServices;
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.ProtectionManger;

public static class ModuleChecker
{
    /// <summary>
    /// Returns a handle to a module already loaded in this process, or zero if none is loaded.
    /// </summary>
    [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
    private static extern IntPtr GetModuleHandle(string moduleName);

    /// <summary>
    /// Whether the module is loaded in this process. Kernel32 exists on Windows only, and no Windows
    /// module is loaded elsewhere.
    /// </summary>
    public static bool CheckModuleLoaded(string moduleName)
    {
        Guard.ThrowIf.Argument.IsNull(moduleName, nameof(moduleName));
        return OperatingSystem.IsWindows() && GetModuleHandle(moduleName) != IntPtr.Zero;
    }
}

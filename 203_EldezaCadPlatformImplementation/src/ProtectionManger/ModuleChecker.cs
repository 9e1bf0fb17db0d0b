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
}

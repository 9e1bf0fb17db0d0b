/*
 * Exposes the Win32 SetForegroundWindow call from User32 to this assembly's code.
 */
using System.Runtime.InteropServices;

namespace Eldeza.CadPlatform.Implementation;

internal static class WindowHelper
{
    [DllImport("User32.dll")]
    internal static extern int SetForegroundWindow(nint hWnd);
}

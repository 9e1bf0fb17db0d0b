/*
 * Stand-in for the Windows User32.dll on Linux: the one export the plug-in calls,
 * SetForegroundWindow (Eldeza.CadPlatform.Implementation WindowHelper, before each prompt of its input manager).
 * Linux has no windows of the Windows kind, so no handle names one: the request is refused
 * (zero), as Windows refuses it for a handle that names no window.
 */
#include <stdint.h>

int SetForegroundWindow(intptr_t hWnd)
{
    (void)hWnd;
    return 0;
}

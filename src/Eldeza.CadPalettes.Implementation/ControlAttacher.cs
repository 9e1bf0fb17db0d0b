/*
 * Hosts a WPF element inside a native palette window by creating a visible child HwndSource at the
 * parent's origin, and returns a handle that owns that source.
 */
using System.Windows;
using System.Windows.Interop;
using Guard;

namespace Eldeza.CadPalettes.Implementation;

internal sealed class ControlAttacher : IControlAttacher
{
    private const int WsVisible = unchecked((int)0x40000000);
    private const int WsChild = unchecked((int)0x10000000);
    private const int WmGetDlgCode = 0x0087;
    private const int DlgCWantAllKeys = 0x0004;

    public IControlHandle Attach(IntPtr parentWindow, UIElement control)
    {
        ThrowIf.Argument.IsNull(control);
        ThrowIf.Argument.IsIntPtrZero(parentWindow);

        var parameters = new HwndSourceParameters()
        {
            PositionX = 0,
            PositionY = 0,
            ParentWindow = parentWindow,
            WindowStyle = WsVisible | WsChild
        };
        HwndSource source = new(parameters)
        {
            RootVisual = control
        };

        // The hook answers WM_GETDLGCODE with DLGC_WANTALLKEYS so that the hosted element receives
        // all keys, such as Tab and Enter, instead of the parent dialog taking them; other
        // messages pass through unhandled.
        source.AddHook(TypingHook);
        return new ControlHandle(source);
    }

    private static IntPtr TypingHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg != WmGetDlgCode)
        {
            return IntPtr.Zero;
        }

        handled = true;
        return new IntPtr(DlgCWantAllKeys);
    }
}

/*
 * Attaches a WPF UIElement under a native parent window, returning its handle.
 */
using System;
using System.Windows;

namespace Eldeza.CadPalettes.Implementation;

internal interface IControlAttacher
{
    IControlHandle Attach(IntPtr parentWindow, UIElement control);
}

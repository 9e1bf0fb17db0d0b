using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Eldeza.Core;

namespace Eldeza.WPF.Controls.CadInteractiveWindowBase;

/// <summary>
/// The base class of CAD interactive (e.g., SurfaceFinder, ViewRenderer) windows.
/// </summary>
public abstract class CadInteractiveWindowBase : System.Windows.Window
{
    /// <summary>
    /// The concurrent root window handle provider.
    /// </summary>
    private readonly IConcurrentRootWindowHandleProvider _handleProvider;

    /// <summary>
    /// The index used to get the window styles.
    /// </summary>
    private const int GWL_STYLE = -16;

    /// <summary>
    /// The system menu bit.
    /// </summary>
    private const int WS_SYSMENU = 0x80000;

    /// <summary>
    /// Gets the window styles of the specified window according to the specified index.
    /// The function also returns the 32-bit value at the specified offset into the extra window memory.
    /// </summary>
    /// <param name="hWnd">A pointer to the window whose styles are to be retrieved.</param>
    /// <param name="nIndex">The index of the value to be retrieved.</param>
    /// <returns>The window styles.</returns>
    [DllImport("user32.dll", SetLastError = true)]
    private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

    /// <summary>
    /// Sets a window style of the specified window according to the specified index.
    /// </summary>
    /// <param name="hWnd">A pointer to the window whose style is to be set.</param>
    /// <param name="nIndex">The index of the value to be set.</param>
    /// <param name="dwNewLong">The style to be set.</param>
    /// <returns>The window style.</returns>
    [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
    private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

    /// <summary>
    /// This hands the foreground to the drawing application's root window.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    /// <summary>
    /// Initializes a new instance of the type <see cref="CadInteractiveWindowBase" />.
    /// </summary>
    /// <param name="handleProvider">The concurrent root window handle provider.</param>
    protected CadInteractiveWindowBase(IConcurrentRootWindowHandleProvider handleProvider)
    {
        Guard.ThrowIf.Argument.IsNull(handleProvider);
        _handleProvider = handleProvider;
        Loaded += OnLoaded;
        MouseLeave += OnMouseLeave;
        ContentRendered += OnContentRendered;
    }

    /// <summary>
    /// Whether the window is shown.
    /// </summary>
    protected bool IsShown
    {
        // IsShown becomes true after the first ContentRendered and is never reset.
        get;
        private set;
    }

    /// <summary>
    /// The event handler of the window loaded event, used to disable the right click menu of the window.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event parameter.</param>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // By Loaded the window's native handle exists, so its style can be changed.
        IntPtr hWnd = new WindowInteropHelper(this).Handle;
        var windowStyle = GetWindowLong(hWnd, GWL_STYLE);
        // Clearing WS_SYSMENU removes the system menu and with it the caption buttons. All other
        // style bits are kept.
        windowStyle &= ~WS_SYSMENU;
        _ = SetWindowLong(hWnd, GWL_STYLE, windowStyle);
    }

    /// <summary>
    /// The event handler of the window mouse leave event. Always activate the CAD window if the mouse leaves this window to let the CAD window receive user input.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event parameter.</param>
    private void OnMouseLeave(object sender, MouseEventArgs e)
    {
        // Every time the pointer leaves, the root window takes the foreground, so this window
        // loses keyboard input.
        ActivateCadWindow();
    }

    /// <summary>
    /// The event handler of the window content rendered event.
    /// After this event, the window is actually rendered and shown to the user so that we can update the flag.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event parameter.</param>
    private void OnContentRendered(object? sender, EventArgs e)
    {
        // Content is rendered first, then the foreground is handed back. IsShown is set only after
        // that handover.
        ActivateCadWindow();
        IsShown = true;
    }

    /// <summary>
    /// Activates the CAD window.
    /// This function allows this window to be always open after opening this window,
    /// so that users can always process the CAD command as expected.
    /// </summary>
    private void ActivateCadWindow()
    {
        // The handle is read from the provider on every call. The result is ignored, so if the
        // system refuses the foreground change, nothing else happens.
        _ = SetForegroundWindow(_handleProvider.Ptr);
    }
}

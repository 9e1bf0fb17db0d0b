/*
 * Turns a framework element's keyboard focus changes into KeepFocusAdvised notifications, with
 * true when the element gains keyboard focus and false when it loses it. The handlers are attached
 * in the constructor and detached on dispose, so after disposal the element's focus changes no
 * longer reach subscribers.
 */
using System.Windows;
using System.Windows.Input;
using Guard;
using Prisarix.CadInterop.CadPalettes;
using Prisarix.Scaffolding;

namespace Eldeza.CadPalettes.Implementation;

internal sealed class FrameworkElementFocusAdviser : Disposable, ICadPaletteFocusAdviser, IFrameworkElementFocusAdviser
{
    private readonly FrameworkElement _frameworkElement;

    public FrameworkElementFocusAdviser(FrameworkElement frameworkElement)
    {
        ThrowIf.Argument.IsNull(frameworkElement);
        _frameworkElement = frameworkElement;
        _frameworkElement.GotKeyboardFocus += OnGotFocus;
        _frameworkElement.LostKeyboardFocus += OnLostFocus;
    }

    public event EventHandler<bool>? KeepFocusAdvised;

    private void OnGotFocus(object sender, KeyboardFocusChangedEventArgs e)
        => KeepFocusAdvised?.Invoke(this, true);

    private void OnLostFocus(object sender, KeyboardFocusChangedEventArgs e)
        => KeepFocusAdvised?.Invoke(this, false);

    protected override void FreeManagedResources()
    {
        _frameworkElement.GotKeyboardFocus -= OnGotFocus;
        _frameworkElement.LostKeyboardFocus -= OnLostFocus;
    }
}

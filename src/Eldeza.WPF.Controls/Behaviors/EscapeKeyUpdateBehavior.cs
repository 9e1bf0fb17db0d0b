/*
 * When Escape is pressed on the attached element, gives logical focus within that element's focus
 * scope to the element's nearest focusable ancestor in the logical tree.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using Prisarix.Common.Guard;

namespace Eldeza.WPF.Controls.Behaviors;

public sealed class EscapeKeyUpdateBehavior : Behavior<FrameworkElement>
{
    protected override void OnAttached()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        base.OnAttached();

        ThrowIf.Field.IsNull(AssociatedObject);

        AssociatedObject.KeyDown += AssociatedObject_EscKeyDown;
    }

    protected override void OnDetaching()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        AssociatedObject.KeyDown -= AssociatedObject_EscKeyDown;

        base.OnDetaching();
    }

    private void AssociatedObject_EscKeyDown(object sender, KeyEventArgs e)
    {
        if (sender is not FrameworkElement frameworkElement || e.Key != Key.Escape)
        {
            return;
        }

        // The loop climbs the logical Parent chain to the first Focusable ancestor. If there is
        // none, parent ends as null and the scope's focused element is cleared.
        var parent = (FrameworkElement)frameworkElement.Parent;
        while (parent != null && !parent.Focusable)
        {
            parent = (FrameworkElement)parent.Parent;
        }

        var focusScope = FocusManager.GetFocusScope(frameworkElement);
        if (focusScope != null)
        {
            // This sets logical focus inside the scope. The Escape key is left unhandled.
            FocusManager.SetFocusedElement(focusScope, parent);
        }
    }
}

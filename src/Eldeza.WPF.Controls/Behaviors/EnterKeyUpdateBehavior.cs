/*
 * Moves keyboard focus to the next element in tab order when Enter is pressed on the attached
 * element. Moving focus raises LostFocus on the element, so any binding on it that updates on lost
 * focus pushes its value.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using Prisarix.Common.Guard;

namespace Eldeza.WPF.Controls.Behaviors;

public sealed class EnterKeyUpdateBehavior : Behavior<FrameworkElement>
{
    protected override void OnAttached()
    {
        // With no element, neither the handler nor base.OnAttached is hooked up.
        if (AssociatedObject == null)
        {
            return;
        }

        base.OnAttached();

        ThrowIf.Field.IsNull(AssociatedObject);

        AssociatedObject.KeyDown += AssociatedObject_EnterKeyDown;
    }

    protected override void OnDetaching()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        AssociatedObject.KeyDown -= AssociatedObject_EnterKeyDown;

        base.OnDetaching();
    }

    private void AssociatedObject_EnterKeyDown(object sender, KeyEventArgs e)
    {
        if (sender is FrameworkElement frameworkElement)
        {
            // Enter is not marked handled, so other KeyDown handlers still receive it after focus
            // moves.
            if (e.Key == Key.Enter)
            {
                frameworkElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }
}

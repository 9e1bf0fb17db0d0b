/*
 * Attaches a command to a FrameworkElement that runs on a left double-click, by turning the
 * attached property into a MouseBinding in the element's InputBindings. The change callback first
 * removes the binding made for the previous command. It then adds a new one only when the
 * element's DataContext implements IDoubleClickCommandProvider, passing that DataContext as the
 * command parameter. The DataContext is read once, when the property changes, so the binding keeps
 * the parameter it had at that moment.
 */
using System.Linq;
using Prisarix.Guard;
using System.Windows;
using System.Windows.Input;

namespace Eldeza.WPF.Controls;

public static class MouseCommands
{
    public static readonly DependencyProperty LeftDoubleClickCommandProperty =
        DependencyProperty.RegisterAttached("LeftDoubleClickCommand", typeof(ICommand), typeof(MouseCommands), new FrameworkPropertyMetadata(LeftDoubleClickChanged));

    /// <summary>
    /// Null commands are rejected here; clearing the value through ClearValue reaches the callback
    /// with a null NewValue and takes the removal branch.
    /// </summary>
    public static void SetLeftDoubleClickCommand(DependencyObject obj, ICommand value)
    {
        Guard.ThrowIf.Argument.IsNull(obj);
        Guard.ThrowIf.Argument.IsNull(value);

        obj.SetValue(LeftDoubleClickCommandProperty, value);
    }

    public static ICommand GetLeftDoubleClickCommand(DependencyObject obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);

        return (ICommand)obj.GetValue(LeftDoubleClickCommandProperty);
    }

    private static void LeftDoubleClickChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
        if (sender is not FrameworkElement control)
        {
            return;
        }

        if (args.NewValue is ICommand command)
        {
            if (args.OldValue is not null)
            {
                // Bindings are matched by command equality, and only the first match is removed.
                var oldBinding = control.InputBindings.Cast<InputBinding>().FirstOrDefault(b => Equals(b.Command, args.OldValue));
                if (oldBinding is not null)
                {
                    control.InputBindings.Remove(oldBinding);
                }
            }

            if (control.DataContext is not IDoubleClickCommandProvider)
            {
                return;
            }

            var inputBinding = new MouseBinding(command, new MouseGesture(MouseAction.LeftDoubleClick))
            {
                CommandParameter = control.DataContext
            };
            _ = control.InputBindings.Add(inputBinding);
        }
        else
        {
            // No binding with the old command may exist, e.g. when the earlier set
            // was skipped because of the DataContext check.
            var inputBinding = control.InputBindings.Cast<InputBinding>().FirstOrDefault(b => Equals(b.Command, args.OldValue));
            if (inputBinding is not null)
            {
                control.InputBindings.Remove(inputBinding);
            }
        }
    }
}

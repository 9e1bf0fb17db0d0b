/*
 * Makes a right-click inside the attached DockPanel focus the TreeViewItem under the mouse. It
 * does this in the tunnelling PreviewMouseRightButtonDown event, which runs before the bubbling
 * MouseRightButtonDown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interactivity;

namespace Eldeza.WPF.Controls.Behaviors;

public sealed class PreviewMouseRightButtonDownBehavior : Behavior<DockPanel>
{
    protected override void OnAttached()
    {
        AssociatedObject.PreviewMouseRightButtonDown += OnPreviewMouseRightButtonDown;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.PreviewMouseRightButtonDown -= OnPreviewMouseRightButtonDown;
    }

    private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
    {
        // Climbs the visual tree from the clicked element. The first TreeViewItem found wins;
        // without one the event stays unhandled.
        for (var depObj = mouseButtonEventArgs.OriginalSource as DependencyObject; depObj != null; depObj = GetParent(depObj))
        {
            if (depObj is TreeViewItem treeViewItem)
            {
                treeViewItem.Focus();
                // Marking the event handled keeps ordinary handlers of the matching bubbling
                // MouseRightButtonDown from running.
                mouseButtonEventArgs.Handled = true;
                return;
            }
        }
    }

    private static DependencyObject GetParent(DependencyObject depObj)
    {
        // Visuals climb the visual tree. Content elements such as Run are not Visuals, so they
        // climb the logical tree, because VisualTreeHelper does not accept them.
        return depObj is Visual ? VisualTreeHelper.GetParent(depObj) : LogicalTreeHelper.GetParent(depObj);
    }
}

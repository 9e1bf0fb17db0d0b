/*
 * Scrolls the list of rule tiles. A selection change brings the selected tile into view. The mouse
 * wheel scrolls the list by a fixed step, unless the pointer is over a popup or over a spinner
 * that takes the wheel itself. A left press anywhere on a tile selects it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Eldeza.Xceed.Wpf.Toolkit.Primitives;

namespace Eldeza.JointElementsSelectionProfile.Visualization.View
{
    /// <summary>
    /// Interaction logic for JointElementTilesPanelControl.xaml
    /// </summary>
    public sealed partial class JointElementTilesPanelControl: UserControl
    {
        private const double WheelScrollStepInPixels = 48.0;

        public JointElementTilesPanelControl()
        {
            InitializeComponent();
        }


        // UI Helpers

        private void OnSelectedRuleChanged(object sender, SelectionChangedEventArgs e)
        {
            if(sender is not ListBox listBox)
            {
                return;
            }

            var selected = listBox.SelectedItem;
            if(selected is not null)
            {
                listBox.ScrollIntoView(selected);
            }
        }
        private void OnTilesPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel events that are already handled are left alone.
            if(!e.Handled &&
                sender is ListBox listBox)
            {
                var source = e.OriginalSource as DependencyObject;

                if(source is not null)
                {
                    // These elements use the wheel themselves, so the method returns without
                    // setting Handled and leaves the event to them.
                    if(IsMouseOverPopup(source) ||
                        IsMouseOverSpinningElement(source))
                    {
                        return;
                    }
                }

                // Uses the first ScrollViewer found by a depth-first search of the list's visual
                // tree.
                if(!TryFindVisualChild<ScrollViewer>(listBox, out var scrollViewer))
                {
                    return;
                }

                // One notch (Delta equal to MouseWheelDeltaForOneLine) gives a step of 48. A
                // positive Delta lowers the offset and scrolls up; example: Delta -240 gives -96,
                // which adds 96 to the offset.
                var scrollOffset = e.Delta / (double)Mouse.MouseWheelDeltaForOneLine * WheelScrollStepInPixels;
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - scrollOffset);
                // Marked handled so the ListBox's own wheel scrolling does not also apply.
                e.Handled = true;
            }
        }
        /// <summary>
        /// Depth-first preorder search that returns the first T it meets, which may lie inside a
        /// nested control.
        /// </summary>
        private static bool TryFindVisualChild<T>(
            DependencyObject parent,
            [MaybeNullWhen(false)] out T result)
            where T: DependencyObject
        {
            var childrenCount = VisualTreeHelper.GetChildrenCount(parent);

            for(var i = 0; i < childrenCount; ++i)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                if(child is T typedChild)
                {
                    result = typedChild;
                    return true;
                }

                if(TryFindVisualChild(child, out result))
                {
                    return true;
                }
            }


            result = default!;
            return false;
        }
        private static bool IsMouseOverPopup(DependencyObject element)
        {
            // Popup content has its own visual root with no visual parent, so the walk falls back
            // to the logical parent to reach the Popup; non-visual elements such as text content
            // follow only logical parents.
            for (var current = element;
                 current is not null;
                 current = current is Visual 
                    ? VisualTreeHelper.GetParent(current) ?? LogicalTreeHelper.GetParent(current) 
                    : LogicalTreeHelper.GetParent(current))
            {
                if(current is System.Windows.Controls.Primitives.Popup)
                {
                    return true;
                }
            }

            return false;
        }
        private static bool IsMouseOverSpinningElement(DependencyObject element)
        {
            // Follows visual parents only and stops at the first non-visual element.
            for (var current = element;
                 current is not null;
                 current = current is Visual
                    ? VisualTreeHelper.GetParent(current)
                    : null)
            {
                if(current is ISpinnerHost spinnerHost && spinnerHost.CanSpinOnMouseWheel())
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// As a tunneling preview this runs before inner controls see the press, so the tile is
        /// selected even when a child control handles the click.
        /// </summary>
        private void OnItemPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(sender is not ListBoxItem item ||
                item.IsSelected)
            {
                return;
            }

            item.IsSelected = true;
        }
    }
}

/*
 * Log view that lets mouse-wheel input on a message's text scroll the outer list instead of the
 * message's own ScrollViewer. Wheel input is passed on to the element above that ScrollViewer
 * unless the message is selected and can still scroll in the wheel's direction. An unselected
 * message never takes the wheel, and a selected one scrolls until it reaches an edge.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Eldeza.Notification.Gui.ViewModel;
using Eldeza.Windows.Input.Extensions;
using Guard;

namespace Eldeza.Notification.Gui.View;

public sealed partial class NotificationLogView
{
    /// <summary>
    /// An offset within half a pixel of an edge counts as being at that edge.
    /// </summary>
    private const double ScrollEdgeTolerance = 0.5;

    public NotificationLogView(IConcurrentNotificationLogViewModel viewModel)
    {
        ThrowIf.Argument.IsNull(viewModel);

        InitializeComponent();
        DataContext = viewModel;
    }

    private void OnMessageTextPreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (sender is not TextBlock messageText)
        {
            return;
        }

        if (!messageText.TryGetParentOfType<ScrollViewer>(out var scrollViewer))
        {
            return;
        }

        // Unselected messages never scroll themselves; the list above gets the wheel input.
        if (!IsMessageSelected(messageText))
        {
            ForwardWheelPast(scrollViewer!, e);
            return;
        }

        // A selected message keeps the event only while it can still move, so scrolling passes to
        // the list at its edges.
        if (!CanScrollInWheelDirection(scrollViewer!, e.Delta))
        {
            ForwardWheelPast(scrollViewer!, e);
        }
    }

    private static bool IsMessageSelected(TextBlock messageText)
        => messageText.TryGetParentOfType<ListBoxItem>(out var listBoxItem) && listBoxItem!.IsSelected;

    private static bool CanScrollInWheelDirection(ScrollViewer scrollViewer, int wheelDelta)
    {
        // A positive or zero delta means wheel up, which is possible only while the offset is
        // above the top tolerance.
        if (wheelDelta >= 0)
        {
            return scrollViewer.VerticalOffset > ScrollEdgeTolerance;
        }

        // For example, with ScrollableHeight 100 and offset 99.7, the remaining 0.3 is within 0.5,
        // so downward input is forwarded.
        return scrollViewer.ScrollableHeight - scrollViewer.VerticalOffset > ScrollEdgeTolerance;
    }

    private static void ForwardWheelPast(ScrollViewer scrollViewer, MouseWheelEventArgs e)
    {
        // Without a UIElement parent, nothing is forwarded and the event stays unhandled, so the
        // inner ScrollViewer still scrolls.
        if (VisualTreeHelper.GetParent(scrollViewer) is not UIElement parent)
        {
            return;
        }

        // Marking the original handled stops the inner ScrollViewer, and the parent receives a new
        // event with the same delta.
        e.Handled = true;
        parent.RaiseEvent(new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
        {
            RoutedEvent = MouseWheelEvent,
        });
    }
}

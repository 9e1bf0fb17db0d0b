/*
 * Keeps the view model behind one notification window and creates that window on the UI thread.
 * The constructor builds the view model from a non-empty first batch of messages, then queues the
 * creation and owned display of a NotificationForm through the dispatcher. Adding and removing
 * messages go only to the view model; the form reacts through the view model's events.
 */
using Eldeza.Core;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.Notification.Gui.View;
using Eldeza.Notification.Gui.ViewModel;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Guard;

namespace Eldeza.Notification.Gui;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NotificationActiveMessageHolder : INotificationActiveMessageHolder
{
    private readonly NotificationFormViewModel _notificationFormViewModel;
    /// <summary>
    /// Null until the queued dispatcher callback runs, and so possibly null for a while after
    /// construction.
    /// </summary>
    private NotificationForm? _notifyWindow;

    public NotificationActiveMessageHolder(IReadOnlyList<NotificationMessageViewModel> messages, IConcurrentUIDispatcherManager uiDispatcherManager,
        INonModalWindowService nonModalWindowService, IConcurrentEventPublisher eventPublisher)
    {
        // At least one message is required, since the window is created and shown at once.
        ThrowIf.Argument.IsNullOrEmpty(messages);
        ThrowIf.Argument.IsNull(uiDispatcherManager);
        ThrowIf.Argument.IsNull(nonModalWindowService);
        ThrowIf.Argument.IsNull(eventPublisher);

        _notificationFormViewModel = new NotificationFormViewModel(messages, eventPublisher);

        // The returned task is not awaited, so the constructor may return before the window
        // exists.
        uiDispatcherManager.InvokeAsync(() =>
        {
            _notifyWindow = new NotificationForm(_notificationFormViewModel);
            nonModalWindowService.ShowOnOwner(_notifyWindow);
            return Task.CompletedTask;
        });
    }

    /// <summary>
    /// Reads false both before the window is created and once it is no longer visible.
    /// </summary>
    public bool IsWindowVisible => _notifyWindow?.IsVisible ?? false;

    public void AddMessages(IReadOnlyList<NotificationMessageViewModel> messages)
    {
        ThrowIf.Argument.IsNullOrEmpty(messages);

        _notificationFormViewModel.AddMessages(messages);
    }

    public void RemoveMessages(ReadOnlyList<NotificationMessageViewModel> messages)
    {
        // ReadOnlyList is a struct, so a default value is rejected through its IsValid flag, not a
        // null check.
        ThrowIf.Argument.IsStructNotInitialized(messages.IsValid);

        _notificationFormViewModel.RemoveMessages(messages);
    }
}

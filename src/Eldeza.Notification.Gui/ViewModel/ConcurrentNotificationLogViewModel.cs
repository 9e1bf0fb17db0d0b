/*
 * Keeps a GUI-side mirror of a concurrent notification log. On each log change it rebuilds view
 * models for ongoing and one-time messages, diffs them against the stored set by message equality,
 * and applies the removals and additions to a filtered, sorted storage. Per-level filter view
 * models decide which stored messages are visible and also carry per-level counts, which are
 * refreshed after every sync. New messages go to an active-message holder from a factory: the
 * holder is reused while its window is visible and recreated otherwise. Removals reach the holder
 * only while its window is visible.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Notification.Gui.Resources;
using Eldeza.Windows.Input;
using Prisarix.Collections;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Notification.Gui.ViewModel;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentNotificationLogViewModel
   : IConcurrentNotificationLogViewModel,
     IConcurrentEventSubscriber<object, NotificationLogChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>
{
   private readonly ILifetime _lifetime;
   private readonly IConcurrentNotificationLog _notificationLog;
   private readonly IFactory<IReadOnlyList<NotificationMessageViewModel>, INotificationActiveMessageHolder> _notificationActiveMessageHolderFactory;
   /// <summary>
   /// Holds every mirrored message: NotFilteredListView is the full set used for diffing and
   /// counting, while FilteredObservableListView is what FilteredMessages exposes for binding.
   /// </summary>
   private readonly ObservableFilteredSortedListStorage<NotificationMessageViewModel> _messages;
   /// <summary>   Конструктор </summary>
   public ConcurrentNotificationLogViewModel(IConcurrentNotificationLog notificationLog,
                                             ILifetime lifetime,
                                             IFactory<IReadOnlyList<NotificationMessageViewModel>, INotificationActiveMessageHolder> notificationActiveMessageHolderFactory)
   {
      Guard.ThrowIf.Argument.IsNull(notificationLog);
      Guard.ThrowIf.Argument.IsNull(lifetime);
      Guard.ThrowIf.Argument.IsNull(notificationActiveMessageHolderFactory);

      _notificationLog = notificationLog;
      _lifetime = lifetime;
      _notificationActiveMessageHolderFactory = notificationActiveMessageHolderFactory;

      // Filters must exist before the storage is built, because the storage is given PassesFilter,
      // which reads LevelFilters.
      LevelFilters = CreateLevelFilters();
      _messages = new ObservableFilteredSortedListStorage<NotificationMessageViewModel>(PassesFilter,
                                                                                        capacity: 4,
                                                                                        new NotificationMessageComparer());

      foreach (NotificationLevelFilterViewModel filter in LevelFilters.ToReadOnly())
      {
         // Any property change on a filter re-runs the filter over the stored messages, including
         // MessagesCount changes made by UpdateCounts.
         filter.PropertyChanged += (_, _) => _messages.ApplyFilter();
      }

      // Fills the storage with what the log already holds; its diff is discarded, so no popup is
      // raised for messages present at construction.
      SyncMessagesFromLog();

      // Clear can execute only while the log has one-time messages; OnRaise invalidates the
      // command after each sync so bound controls re-query this.
      ClearCommand = new RelayCommand(_ => _notificationLog.OneTimeMessages.Any(), _ => _notificationLog.ClearOneTimeMessages());
   }

   /// <inheritdoc />
   public ICommandInvalidatable ClearCommand { get; }

   /// <inheritdoc />
   public IReadOnlyList<NotificationMessageViewModel> FilteredMessages => _messages.FilteredObservableListView;

   /// <inheritdoc />
   public IReadOnlyList<NotificationLevelFilterViewModel> LevelFilters { get; }

   /// <inheritdoc />
   public Task OnRaise(EventPack<NotificationLogChangedEventArgs> pack)
   {
      // Syncing comes first so the storage and per-level counts are current before the holder is
      // updated with the same diff.
      MessagesDiff diff = SyncMessagesFromLog();

      // Called even with an empty or irrelevant diff; RemoveMessages ignores it unless the
      // holder's window is visible.
      RemoveMessages(diff.Removed);

      if (diff.Added.IsEmpty == false)
      {
         ShowNotification(diff.Added.AsReadOnly());
      }

      ClearCommand.Invalidate();

      return Task.CompletedTask;
   }

   /// <summary>
   /// Except compares through NotificationMessageViewModel.Equals and GetHashCode, which delegate
   /// to the wrapped log message, so freshly built wrappers match stored ones. Example: stored {A,
   /// B} and log {B, C} give removed {A} and added {C}; B keeps its existing wrapper and the new
   /// one built for B is dropped.
   /// </summary>
   private MessagesDiff SyncMessagesFromLog()
   {
      IReadOnlyList<NotificationMessageViewModel> notificationLogMessages = GetNotificationLogMessages();
      IReadOnlyList<NotificationMessageViewModel> currentMessages = _messages.NotFilteredListView;

      // The removed set is collected into a list before the loop below removes items from the
      // storage.
      Prisarix.Collections.WriteProtected.Constant.List.ConstantList<NotificationMessageViewModel> removedMessages = currentMessages.Except(notificationLogMessages).ToConstantList();
      foreach (NotificationMessageViewModel message in removedMessages)
      {
         _messages.Remove(message);
      }

      Prisarix.Collections.WriteProtected.Constant.List.ConstantList<NotificationMessageViewModel> addedMessages = notificationLogMessages.Except(currentMessages).ToConstantList();
      _messages.AddRange(addedMessages.AsReadOnly());

      UpdateCounts();

      return new MessagesDiff(removedMessages, addedMessages);
   }

   private void UpdateCounts()
   {
      foreach (NotificationLevelFilterViewModel filter in LevelFilters.ToReadOnly())
      {
         // Counted over the unfiltered set, so a disabled level still reports its total number of
         // messages.
         filter.MessagesCount = _messages.NotFilteredListView.Count(m => m.NotificationLevel == filter.Level);
      }
   }

   private static IReadOnlyList<NotificationLevelFilterViewModel> CreateLevelFilters()
   {
      // Creates one filter per NotificationLevel value, in enum order.
      return Enum.GetValues<NotificationLevel>().Select(level => new NotificationLevelFilterViewModel(level)).ToList();
   }

   private bool PassesFilter(NotificationMessageViewModel message)
   {
      // A message is visible only when the filter for its level exists and is enabled.
      return LevelFilters.Any(filter => filter.Level == message.NotificationLevel && filter.IsEnabled);
   }

   private IReadOnlyList<NotificationMessageViewModel> GetNotificationLogMessages()
   {
      // Ongoing messages come first, then one-time ones. Every call builds new wrapper instances,
      // and one-time wrappers get the log so their dismiss action can call back into it.
      return _notificationLog.OngoingMessages.Select(m => new NotificationMessageViewModel(m))
                             .Concat(_notificationLog.OneTimeMessages.Select(m => new NotificationMessageViewModel(m, _notificationLog)))
                             .ToList();
   }

   private void ShowNotification(IReadOnlyList<NotificationMessageViewModel> messages)
   {
      // The holder is reused only while its window is visible; otherwise the factory creates a new
      // one from this lifetime and the new messages, and that replaces the previous reference.
      if (_holder?.IsWindowVisible == true)
      {
         _holder.AddMessages(messages);
      }
      else
      {
         _holder = _notificationActiveMessageHolderFactory.Create(_lifetime, messages);
      }
   }

   private void RemoveMessages(ReadOnlyList<NotificationMessageViewModel> messages)
   {
      if (_holder?.IsWindowVisible != true)
      {
         return;
      }

      _holder.RemoveMessages(messages);
   }

   /// <summary>
   /// Stays null until the first sync after construction that adds messages.
   /// </summary>
   private INotificationActiveMessageHolder? _holder;

   #region [ Nested ]

   /// <summary>
   /// Result of one sync: the messages dropped from the storage and the messages newly added to it.
   /// </summary>
   private sealed record MessagesDiff(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<NotificationMessageViewModel> Removed, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<NotificationMessageViewModel> Added);

   #endregion [ Nested ]
}

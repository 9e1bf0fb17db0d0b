/*
 * Backs a notification popup that pages through its own copy of the messages, showing the one at
 * CurrentNotificationIndex. The constructor starts on the last message, and the Next and Previous
 * commands move the index. AddMessages and RemoveMessages change the list, keep the index on a
 * valid entry, and raise MessagesAdded or MessageRemoved. Every display property reads the message
 * at the current index, so all of them are re-announced whenever the index is set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.EventBroker;
using Eldeza.Notification.Gui.Resources;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.Notification.Gui.ViewModel;

/// <summary>  Модель представления уведомления </summary>
public sealed class NotificationFormViewModel : INotifyPropertyChanged
{
   /// <summary>   Конструктор </summary>
   public NotificationFormViewModel(IReadOnlyList<NotificationMessageViewModel> messages,
                                    IConcurrentEventPublisher eventPublisher)
   {
      Guard.ThrowIf.Argument.IsNull(eventPublisher);
      // At least one message is required, because the display properties index into the list.
      Guard.ThrowIf.Argument.IsNullOrEmpty(messages);

      _messages = new List<NotificationMessageViewModel>(messages);
      // Starts on the last message; for example, three messages give index 2 and counter text
      // "3/3".
      CurrentNotificationIndex = _messages.Count - 1;

      // Next is enabled only before the last entry, and Previous (below) only after the first.
      NextNotificationMessageCommand = new RelayCommand(_ => _currentNotificationIndex < _messages.Count - 1, _ => { CurrentNotificationIndex += 1; });

      PreviousNotificationMessageCommand = new RelayCommand(_ => _currentNotificationIndex > 0, _ => { CurrentNotificationIndex -= 1; });

      // Publishes with typeof(object) as the sender type; the view model keeps no other reference
      // to the publisher.
      ShowLogCommand = new RelayCommand(_ => true, _ => eventPublisher.Publish(typeof(object), new ShowNotificationLogEventArgs()));
   }

   /// <summary>  Текст сообщения </summary>
   public string MessageText => _messages[_currentNotificationIndex].Message;

   /// <summary>   Время сообщения </summary>
   public DateTime MessageDateTime => _messages[_currentNotificationIndex].Time;

   public NotificationLevel NotificationLevel => _messages[_currentNotificationIndex].NotificationLevel;

   public NotificationMessageActionViewModel? ResolveAction => _messages[_currentNotificationIndex].ResolveAction;

   /// <summary>  Текст счётчика </summary>
   [Localizable(false)]
   public string CounterText => $"{_currentNotificationIndex + 1}/{_messages.Count}";

   private int CurrentNotificationIndex
   {
      get => _currentNotificationIndex;
      set
      {
         // Clamps to the range 0 to Count-1, for example -1 becomes 0. The Max keeps the upper
         // bound at 0 when the list is empty.
         _currentNotificationIndex = Math.Clamp(value, 0, Math.Max(0, _messages.Count - 1));

         // With an empty list the display properties would index nothing, so no change
         // notifications are raised.
         if (_messages.IsEmpty())
         {
            return;
         }

         OnPropertyChanged(nameof(MessageText));
         OnPropertyChanged(nameof(MessageDateTime));
         OnPropertyChanged(nameof(NotificationLevel));
         OnPropertyChanged(nameof(CounterText));
         OnPropertyChanged(nameof(NextNotificationMessageCommand));
         OnPropertyChanged(nameof(PreviousNotificationMessageCommand));
         OnPropertyChanged(nameof(ResolveAction));
      }
   }

   /// <summary>   Количество сообщений </summary>
   public int MessagesCount => _messages.Count;

   /// <summary>   Команда для отображения журнала уведомлений </summary>
   public ICommand ShowLogCommand { get; }

   /// <inheritdoc />
   public event PropertyChangedEventHandler? PropertyChanged;

   public event EventHandler? MessagesAdded;

   public event EventHandler? MessageRemoved;

   internal void AddMessages(IReadOnlyList<NotificationMessageViewModel> messages)
   {
      Guard.ThrowIf.Argument.IsNull(messages);

      // Appended after the existing entries, so the index and the shown message stay put; only the
      // counter and the availability of Next can change.
      _messages.AddRange(messages);

      OnPropertyChanged(nameof(CounterText));
      NextNotificationMessageCommand.Invalidate();

      MessagesAdded?.Invoke(this, EventArgs.Empty);
   }

   internal void RemoveMessages(ReadOnlyList<NotificationMessageViewModel> messages)
   {
      Guard.ThrowIf.Argument.IsStructNotInitialized(messages.IsValid);

      var removed = false;

      foreach (NotificationMessageViewModel message in messages)
      {
         // Matched by Equals, that is by the wrapped log message, not by wrapper instance.
         var index = _messages.FindIndex(m => m.Equals(message));
         if (index < 0)
         {
            continue;
         }

         removed = true;
         _messages.RemoveAt(index);

         // A removal at or before the current position shifts the index back by one. Example: in
         // [a, b, c] showing c (2), removing a (0) gives 1, still c; removing c gives 1, showing
         // b. With current 0 and index 0 removed, -1 is clamped to 0.
         if (CurrentNotificationIndex >= index)
         {
            CurrentNotificationIndex -= 1;
         }
      }

      if (removed == false)
      {
         return;
      }

      // When the list becomes empty the counter and commands are not refreshed, but MessageRemoved
      // still fires so the owner can react.
      if (_messages.Any())
      {
         OnPropertyChanged(nameof(CounterText));
         NextNotificationMessageCommand.Invalidate();
         PreviousNotificationMessageCommand.Invalidate();
      }

      MessageRemoved?.Invoke(this, EventArgs.Empty);
   }

   /// <summary>   Команда для перехода к следующему сообщению </summary>
   public RelayCommand NextNotificationMessageCommand { get; }

   /// <summary>   Команда для перехода к предыдущему сообщению </summary>
   public RelayCommand PreviousNotificationMessageCommand { get; }

   private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
   {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
   }

   private readonly List<NotificationMessageViewModel> _messages;
   private int _currentNotificationIndex;
}

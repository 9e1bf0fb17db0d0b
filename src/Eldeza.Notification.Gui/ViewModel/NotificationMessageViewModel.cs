/*
 * Wraps one log message, ongoing or one-time, for display: it exposes the text, level and time,
 * and builds command view models for the message's actions. Equality and hash code delegate to the
 * wrapped message, which lets the log view model recognise the same message across wrappers
 * created separately.
 */
using System;
using Prisarix.Common.Extensions;

namespace Eldeza.Notification.Gui.ViewModel;

/// <summary> Модель представления сообщения </summary>
public sealed class NotificationMessageViewModel : Notifier, IEquatable<NotificationMessageViewModel>
{
   /// <summary>   Конструктор </summary>
   public NotificationMessageViewModel(OneTimeNotificationMessage message, IConcurrentNotificationLog notificationLog)
   {
      Guard.ThrowIf.Argument.IsNull(message);
      Guard.ThrowIf.Argument.IsNull(notificationLog);

      _message = message;
      Kind = NotificationMessageKind.OneTime;
      // For a one-time message, dismiss always calls the log's DismissOneTimeMessage with this
      // message.
      DismissAction = new NotificationMessageDismissActionViewModel(new NotificationMessageDismissAction(() => notificationLog.DismissOneTimeMessage(message)));
   }

   /// <summary>   Конструктор </summary>
   public NotificationMessageViewModel(OngoingNotificationMessage message)
   {
      Guard.ThrowIf.Argument.IsNull(message);
      _message = message;
      Kind = NotificationMessageKind.Ongoing;

      // An ongoing message gets resolve and dismiss view models only when it supplies those
      // actions; otherwise the corresponding properties stay null.
      NotificationMessageResolveAction? resolveAction = message.ResolveAction;
      NotificationMessageDismissAction? dismissAction = message.DismissAction;

      if (resolveAction is not null)
      {
         ResolveAction = new NotificationMessageActionViewModel(resolveAction);
      }

      if (dismissAction is not null)
      {
         DismissAction = new NotificationMessageDismissActionViewModel(dismissAction);
      }
   }

   public NotificationMessageDismissActionViewModel DismissAction { get; }

   /// <summary>  Текст сообщения </summary>
   public string Message => _message.Message;

   /// <summary>  Уровень сообщения </summary>
   public NotificationLevel NotificationLevel => _message.NotificationLevel;

   /// <summary>   Вид сообщения </summary>
   public NotificationMessageKind Kind { get; }

   /// <summary>   Время сообщения </summary>
   public DateTime Time => _message.Time;

   public NotificationMessageActionViewModel? ResolveAction { get; }

   public bool Equals(NotificationMessageViewModel? other)
   {
      if (other is null)
      {
         return false;
      }

      if (ReferenceEquals(this, other))
      {
         return true;
      }

      // Two wrappers are equal when their wrapped messages are equal, by whatever equality that
      // type defines; Kind and actions are not compared.
      return _message.Equals(other._message);
   }

   public override bool Equals(object? obj)
   {
      if (ReferenceEquals(this, obj))
      {
         return true;
      }

      return obj is NotificationMessageViewModel other && Equals(other);
   }

   public override int GetHashCode()
   {
      // Consistent with Equals, so hash-based operations such as Except treat wrappers of the same
      // message as one.
      return _message.GetHashCode();
   }

   private readonly NotificationMessage _message;
}

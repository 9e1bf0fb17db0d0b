/*
 * Orders log entries with ongoing messages before one-time ones, and within the same kind the
 * later Time first. A null sorts before any message.
 */
using System.Collections.Generic;

namespace Eldeza.Notification.Gui.ViewModel;

/// <summary>   Компаратор сообщений в журнале. Задаёт порядок записей в панели сообщений </summary>
internal sealed class NotificationMessageComparer : IComparer<NotificationMessageViewModel>
{
   public int Compare(NotificationMessageViewModel? left, NotificationMessageViewModel? right)
   {
      if (ReferenceEquals(left, right))
      {
         return 0;
      }

      if (right is null)
      {
         return 1;
      }

      if (left is null)
      {
         return -1;
      }

      if (left.Kind != right.Kind)
      {
         return left.Kind == NotificationMessageKind.Ongoing ? -1 : 1;
      }

      // Arguments are swapped for descending order: when left has the later time the result is
      // negative, so left comes first.
      return right.Time.CompareTo(left.Time);
   }
}

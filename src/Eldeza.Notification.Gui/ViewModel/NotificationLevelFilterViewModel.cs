using Eldeza.Notification.Gui.Resources;
using Prisarix.Common.Extensions;

namespace Eldeza.Notification.Gui.ViewModel;

/// <summary> Модель представления фильтра уровней уведомлений </summary>
public sealed class NotificationLevelFilterViewModel : Notifier
{
   /// <summary>   Конструктор </summary>
   public NotificationLevelFilterViewModel(NotificationLevel level)
   {
      Level = level;
      Title = GetTitle(level);
   }

   /// <summary>   Уровень сообщений </summary>
   public NotificationLevel Level { get; }

   /// <summary>   Заголовок фильтра </summary>
   public string Title { get; }

   /// <summary>   Количесвто сообщений текущего уровня </summary>
   public int MessagesCount
   {
      get => _messagesCount;
      set
      {
         if (_messagesCount == value)
         {
            return;
         }

         _messagesCount = value;
         OnPropertyChanged();
      }
   }

   /// <summary>   Флаг <c>true</c>, если фильтр включен, иначе <c>false</c> </summary>
   public bool IsEnabled
   {
      get => _isEnabled;
      set
      {
         if (_isEnabled == value)
         {
            return;
         }

         _isEnabled = value;
         OnPropertyChanged();
      }
   }

   private static string GetTitle(NotificationLevel level)
   {
      // Every NotificationLevel value needs a title here, because the log view creates a filter
      // for each enum value and an unlisted value throws.
      return level switch
      {
         NotificationLevel.Information => Strings.NotificationLevelInfo,
         NotificationLevel.Warning => Strings.NotificationLevelWarning,
         NotificationLevel.Error => Strings.NotificationLevelError,
         _ => throw new ArgumentOutOfRangeException(nameof(level), level, null)
      };
   }

   private int _messagesCount;
   /// <summary>
   /// All levels start enabled, so every message is visible until the user turns a level off.
   /// </summary>
   private bool _isEnabled = true;
}

using System.Drawing;
using Eldeza.Windows.Input;

namespace Eldeza.Notification.Gui.ViewModel;

/// <summary> Модель представления действия для сообщения </summary>
public sealed class NotificationMessageActionViewModel
{
   /// <summary>   Конструктор </summary>
   public NotificationMessageActionViewModel(NotificationMessageResolveAction resolveAction)
   {
      Guard.ThrowIf.Argument.IsNull(resolveAction);

      // The command is disabled when the action has no delegate, which makes the null-forgiving
      // invoke reachable only with a delegate present.
      OnButtonClick = new RelayCommand(_ => resolveAction.Action is not null, _ => resolveAction.Action!.Invoke());

      Title = resolveAction.Title;
      Image = resolveAction.Image;
   }

   /// <summary>   Команда </summary>
   public RelayCommand OnButtonClick { get; }

   /// <summary>   Заголовок </summary>
   public string Title { get; }

   /// <summary>   Картинка </summary>
   public Bitmap? Image { get; }
}

using Eldeza.Windows.Input;

namespace Eldeza.Notification.Gui.ViewModel;

/// <summary> Модель представления действия отклонения действия для сообщения </summary>
public sealed class NotificationMessageDismissActionViewModel
{
   /// <summary>   Конструктор </summary>
   public NotificationMessageDismissActionViewModel(NotificationMessageDismissAction dismissAction)
   {
      Guard.ThrowIf.Argument.IsNull(dismissAction);

      // Disabled when no dismiss delegate exists, so the button cannot invoke a null action.
      OnButtonClick = new RelayCommand(_ => dismissAction.Action is not null, _ => dismissAction.Action!.Invoke());
   }

   /// <summary>   Команда </summary>
   public RelayCommand OnButtonClick { get; }
}

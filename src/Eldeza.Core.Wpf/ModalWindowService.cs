/*
 * Shows the plug-in's message boxes through WPF's MessageBox and returns the button the user
 * chose. Both overloads check that the text and caption are not null before showing anything. The
 * second overload also sets the default answer and, when an owner window is given, shows the box
 * over that window.
 */
using System.Windows;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Core.Wpf;

/// <summary>
/// Показывает модальные окна модуля: окна сообщений с ответом пользователя.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ModalWindowService : IModalWindowService
{
    public MessageBoxResult ShowMessageBox(string messageBoxText, string caption = "",
        MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None)
    {
        Guard.ThrowIf.Argument.IsNull(messageBoxText, nameof(messageBoxText));
        Guard.ThrowIf.Argument.IsNull(caption, nameof(caption));

        return MessageBox.Show(messageBoxText, caption, button, icon);
    }

    public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button,
        MessageBoxImage icon, MessageBoxResult defaultResult, Window? owner)
    {
        Guard.ThrowIf.Argument.IsNull(messageBoxText, nameof(messageBoxText));
        Guard.ThrowIf.Argument.IsNull(caption, nameof(caption));

        // Without an owner, the box is not tied to any plug-in window.
        return owner is null
            ? MessageBox.Show(messageBoxText, caption, button, icon, defaultResult)
            : MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult);
    }
}

using System;
using System.Windows;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Guard;

namespace Eldeza.Constructions.ClientCommands;

/// <summary>
/// Reports what a fallible construction command answered.
/// </summary>
public static class CommandFailureReporting
{
	/// <summary>
	/// A failed command's errors are shown in a message box; a command that succeeded with errors has them
	/// published as warnings. A command that was not executed has no output: the commands client reported it.
	/// </summary>
	public static void ShowFailureOrNotifyWarnings<TOutput>(this ICommandResult<IFallibleCommandOutput<TOutput>> commandResult,
		IModalWindowService modalWindowService, IConcurrentEventPublisher eventPublisher)
	{
		ThrowIf.Argument.IsNull(commandResult);
		ThrowIf.Argument.IsNull(modalWindowService);
		ThrowIf.Argument.IsNull(eventPublisher);

		if (!commandResult.TryGetOutput(out var output))
		{
			return;
		}

		if (!output.TryGetData(out _, out var errors))
		{
			modalWindowService.ShowMessageBox(string.Join(Environment.NewLine, errors), icon: MessageBoxImage.Error);
			return;
		}

		foreach (var warning in errors)
		{
			eventPublisher.PublishNotification(warning, NotificationLevel.Warning);
		}
	}
}

/*
 * Base executor for project explorer context menu commands on a RepositoryItem that run a CAD
 * command line string supplied by the derived class. The item is enabled only while the command
 * line manager can accept a string. Executing it sends the formatted command and finishes at once.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Defines a base class that executes commands that import to project.
/// </summary>
public abstract class ImportToProjectContextMenuCommandExecutorBase : ProjectExplorerTreeItemContextMenuCommandExecutor<RepositoryItem>
{
	private readonly IConcurrentCadCommandLineManager _commandLineManager;

	private readonly string _command;

	protected ImportToProjectContextMenuCommandExecutorBase(IConcurrentCadCommandLineManager commandLineManager, string command)
	{
		Guard.ThrowIf.Argument.IsNull(commandLineManager);
		Guard.ThrowIf.Argument.IsNull(command);

		_commandLineManager = commandLineManager;
		_command = command;
	}

	protected override bool CanExecute(RepositoryItem item)
	{
		return _commandLineManager.CanSendStringToExecute();
	}

	protected override Task ExecuteAsync(RepositoryItem item)
	{
		// The returned task is already complete, so it does not track the outcome of the sent
		// command.
		_commandLineManager.TrySendStringToExecute(CommandHelper.Format(_command), true);

		return Task.CompletedTask;
	}
}

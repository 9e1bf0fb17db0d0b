using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.Editor.Basic.Events.UndoRedo;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Provides command that executes the Redo repository command.
/// </summary>
[ProjectCadCommand("ELDEZA_COMMON", "Eldeza_REDO",
    typeof(RedoCommandDescriptionProvider), ModalCadCommandType.Execute)]
public sealed class RedoCommand : IProjectCommand
{
	private readonly IConcurrentRepositoryCommandsClient _commandsClient;

	/// <summary>
	/// Initializes the  <see cref="RedoCommand"/>.
	/// </summary>
	/// <param name="commandsClient">The repository commands client.</param>
	public RedoCommand(IConcurrentRepositoryCommandsClient commandsClient)
	{
		Guard.ThrowIf.Argument.IsNull(commandsClient);

		_commandsClient = commandsClient;
	}

	/// <summary>
	/// Invokes redo command.
	/// </summary>
	/// <param name="provider">The cad command environment provider.</param>
	/// <param name="currentDocument">The current document.</param>
	/// <returns>A task that completes when the command output is handled.</returns>
	public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, CadDocumentCookie currentDocument)
	{
		Guard.ThrowIf.Argument.IsNull(provider);

		// The repository call may resume off the CAD thread; returning to it is required before
		// output goes to the input manager.
		var result = await _commandsClient.ExecuteCommandAsync(new RepositoryRedoCommand()).ContinueOnCadThread();

		// Redo results and errors are shown on the command line, not thrown.
		result.HandleCommandOutput(provider.CadEnvironment.InputManager);
	}
}

/*
 * Runs undo as a modal project command by sending an undo request through the repository commands
 * client. InvokeAsync awaits the fallible result and resumes through ContinueOnCadThread. It then
 * passes the output to HandleCommandOutput together with the CAD environment's input manager.
 */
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

[ProjectCadCommand("ELDEZA_COMMON", "Eldeza_UNDO", typeof(UndoCommandDescriptionProvider), ModalCadCommandType.Modal)]
public sealed class UndoCommand : IProjectCommand {
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public UndoCommand(IConcurrentRepositoryCommandsClient commandsClient) {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        _commandsClient = commandsClient;
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, CadDocumentCookie currentDocument) {
        Guard.ThrowIf.Argument.IsNull(provider);
        RepositoryUndoCommand repositoryCommand = new();
        ICommandResult<IFallibleCommandOutput<EmptyOutput>> commandResult = await _commandsClient.ExecuteCommandAsync<IFallibleCommandOutput<EmptyOutput>>(repositoryCommand).ContinueOnCadThread();
        // Handling happens after the await resumes, so it runs in the continuation that
        // ContinueOnCadThread schedules.
        commandResult.HandleCommandOutput(provider.CadEnvironment.InputManager);
    }
}

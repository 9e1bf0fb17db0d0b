/*
 * Registers a CAD command, under the group "ELDEZA_COMMON" and the name
 * "ELDEZA_CONVERT_VENTILATION_SYSTEM_ENTERS", that forwards a single request to the repository
 * commands client. The command is always available, and it takes no user input. Invoking it sends
 * a ConvertVentilationSystemEntersCommand, ignores the provider and parameters, and returns an
 * already completed task, so nothing is awaited or reported back to the CAD side.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform.Tasks;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Eldeza.Ventilation.Commands.Resources;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadVentilation.Commands;

[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_CONVERT_VENTILATION_SYSTEM_ENTERS",
    typeof(ConvertVentilationSystemEntersCadCommandDescriptionProvider), ModalCadCommandType.None)]
internal sealed class ConvertVentilationSystemEntersCadCommand : IProjectDocumentCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public ConvertVentilationSystemEntersCadCommand(IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

        _commandsClient = commandsClient;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters, out string errorString)
    {
        // No precondition is checked, so the error text is always empty and the command is always
        // enabled.
        errorString = string.Empty;

        return true;
    }

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        // The return value of SendCommand is not inspected, so any outcome of the conversion is
        // not surfaced here.
        _commandsClient.SendCommand(new ConvertVentilationSystemEntersCommand());

        return CadTask.CompletedTask;
    }
}

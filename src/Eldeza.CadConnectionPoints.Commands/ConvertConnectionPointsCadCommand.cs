/*
 * A CAD command that asks the user to pick a connection-point product for the current document's
 * product and, when one is chosen, sends a conversion command for it through the repository
 * commands client. Whether the command may run is decided entirely by the injected validator. If
 * there are no candidates or the user cancels, the command ends without sending anything.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform.Tasks;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Prisarix.CadInterop.Commands;
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.CadConnectionPoints.Commands;

[ProjectDocumentCadCommand("ELDEZA_COMMON",
    "ELDEZA_CONVERT_CONNECTION_POINTS",
    typeof(ConvertConnectionPointsDescriptionProvider),
    ModalCadCommandType.ModalProhibited)]
internal sealed class ConvertConnectionPointsCadCommand : IProjectDocumentCommand
{
    private readonly IConnectionPointProductProvider _pointProductProvider;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public ConvertConnectionPointsCadCommand(
          IConcurrentRepositoryCommandsClient commandsClient,
          IConnectionPointProductProvider pointProductProvider,
          IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        Guard.ThrowIf.Argument.IsNull(validator);
        Guard.ThrowIf.Argument.IsNull(pointProductProvider);
        Guard.ThrowIf.Argument.IsNull(commandsClient);

        _commandsClient = commandsClient;
        _pointProductProvider = pointProductProvider;
        _validator = validator;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string? errorString)
    {
        return _validator.CanExecute(canExecuteParameters, out errorString);
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);

        // Null here covers an empty product list, a cancelled dialog and an accepted dialog with
        // no selection.
        var productId = await _pointProductProvider.TryGetConnectionPointProductIdAsync(provider, parameters.ProductId);

        if (productId.HasValue)
        {
            // The command carries the chosen connection-point product's id, not the document's
            // target product id.
            _commandsClient.SendCommand(new ConvertConnectionPointsCommand(productId.Value));
        }
    }
}

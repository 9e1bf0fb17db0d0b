/*
 * Adds a vertex to an existing room. The command takes one top-level entity, either the current
 * selection or one the user picks, and checks that its view representation is a product instance
 * with a room drawable family. It then asks for a point at the view's DWG scale and sends an
 * AddPointToRoomCommand for that room. Any cancelled prompt or failed check ends the command with
 * a completed task and no repository change. Availability is decided entirely by the injected
 * validator.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Services;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadRoom.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using static Guard.ThrowIf;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Eldeza.Editor.Room.Events;

namespace Eldeza.CadRoom.Commands;

/// <summary>
/// Registered under "ELDEZA_ADDPOINTTOROOM", which the context menu builder returns, so the two
/// strings must stay equal.
/// </summary>
[ProjectDocumentCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_ADDPOINTTOROOM",
    typeof(AddPointToRoomCommandDescriptionProvider),
    ModalCadCommandType.None)]
internal sealed class AddPointToRoomCadCommand : IProjectDocumentCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

    /// <summary>
    /// Both dependencies are required, and a null one throws here rather than at first use.
    /// </summary>
    public AddPointToRoomCadCommand(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        Argument.IsNull(validator, nameof(validator));
        Argument.IsNull(commandsClient, nameof(commandsClient));


        _commandsClient = commandsClient;
        _validator = validator;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters, out string errorString)
    {
        // Whether the command may run is left entirely to the shared project-document validator.
        return _validator.CanExecute(parameters, out errorString);
    }

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Argument.IsNull(provider, nameof(provider));
        Argument.IsNull(parameters, nameof(parameters));

        var document = parameters.Document;
        // If the user cancels the pick, the command ends quietly with no message.
        if (!document.SelectionSetManager.TrySelectOneTopLevelEntityIfNotSelected(
                Strings.SelectRoomToAddPoint,
                out var rootId))
        {
            return CadTask.CompletedTask;
        }

        // The room-family test runs only after a product-instance representation was found,
        // because the || short-circuits.
        if (!ViewRepresentationProvider.TryGetViewRepresentation<ProductInstanceViewRepresentation>(
                provider.CadEnvironment.OpenCadObjectService,
                rootId,
                out var roomViewRepresentation) ||
            !roomViewRepresentation.ContainsDrawableFamily<IRoom>())
        {
            var inputManager = provider.CadEnvironment.InputManager;

            inputManager.Print(Strings.RoomMustBeSelected);

            return CadTask.CompletedTask;
        }

        // The repository command needs the product instance id, not the CAD object id that was
        // picked.
        var roomId = roomViewRepresentation.Id.GetProductInstanceId();

        // The scale keeps the point prompt consistent with the drawing scale of the active view.
        var dwgScale = parameters.DwgViewDataEntry!.GetDwgScaleOrDefault();

        var inputManager1 = provider.CadEnvironment.InputManager;

        if (!inputManager1.TryGetPoint(
                parameters.Document,
                dwgScale,
                Strings.SelectNewPosition,
                out var point,
                out _))
        {
            return CadTask.CompletedTask;
        }

        var command = new AddPointToRoomCommand(
            roomId,
            point);

        // The command is sent without waiting for a result, so repository-side failures are not
        // reported here.
        _commandsClient.SendCommand(command);

        return CadTask.CompletedTask;
    }
}

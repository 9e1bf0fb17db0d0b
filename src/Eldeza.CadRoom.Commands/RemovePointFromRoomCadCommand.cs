/*
 * CAD command that removes a vertex from a room. It asks for one top-level entity and checks that
 * its view representation contains a room family. It then prompts for a point and sends a
 * RemovePointFromRoomCommand with the room's product instance id to the repository commands
 * client. The result is reported through the input manager. The command name in the attribute is
 * the string the context-menu builder emits.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadRoom.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Editor.Room.Events;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadViewEntities;

namespace Eldeza.CadRoom.Commands;

/// <summary>
/// The second argument is the command name, which must match the MenuCommand string in
/// RemovePointFromRoomCadCommandBuilder for the menu item to launch this command.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_REMOVEPOINTFROMROOM", typeof(RemovePointFromRoomCommandDescriptionProvider), Prisarix.CadInterop.Commands.ModalCadCommandType.Partial)]
internal sealed class RemovePointFromRoomCadCommand : IProjectDocumentCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

    public RemovePointFromRoomCadCommand(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));

        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

        _commandsClient = commandsClient;
        _validator = validator;
    }

    /// <summary>
    /// Execution checks are delegated entirely to the validator through its base interface.
    /// </summary>
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters, out string errorString)
        => ((IConcurrentProjectDocumentCommandExecutionValidator)_validator).CanExecute(parameters, out errorString);

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        // Select the room
        if (!parameters.Document.SelectionSetManager.TrySelectOneTopLevelEntityIfNotSelected(Strings.SelectRoomToRemovePoint, out var objectId))
            return;

        var cadEnvironment = provider.CadEnvironment;

        // Stops with a message when the entity has no product view representation or that
        // representation holds no IRoom family.
        if (!ViewRepresentationProvider.TryGetViewRepresentation(
                 cadEnvironment.OpenCadObjectService,
                 objectId,
                 out ProductInstanceViewRepresentation? room) ||
            !room.ContainsDrawableFamily<IRoom>())
        {
            cadEnvironment = provider.CadEnvironment;
            var inputManager = cadEnvironment.InputManager;
            inputManager.Print(Strings.RoomMustBeSelected);
            return;
        }

        var roomProductInstanceOrFamilyId = room.Id;
        // The view's id is converted with GetProductInstanceId because the command is built from a
        // product instance id.
        var roomProductInstanceId = roomProductInstanceOrFamilyId.GetProductInstanceId();
        
        // The view's DWG scale, or the default when it has none, is passed to the point prompt.
        var scale = parameters.DwgViewDataEntry.GetDwgScaleOrDefault();

        cadEnvironment = provider.CadEnvironment;
        var inputMgr = cadEnvironment.InputManager;
        
        // If the user cancels the point prompt, nothing is sent to the repository.
        if (!inputMgr.TryGetPoint(
                parameters.Document,
                scale,
                Strings.SelectPoint,
                out var location,
                out _))
            return;

        var command = new RemovePointFromRoomCommand(roomProductInstanceId, location);
        // ContinueOnCadThread makes the rest of the method run on the CAD thread, where the input
        // manager is used.
        var commandResult = await _commandsClient.ExecuteCommandAsync(command).ContinueOnCadThread();

        // The environment is read from the provider again after the await rather than reused from
        // before it.
        cadEnvironment = provider.CadEnvironment;
        commandResult.HandleCommandOutput(cadEnvironment.InputManager);
    }
}

/*
 * Creates a room in the current view. The command checks whether the view has a current
 * construction and builds a view model from that. A modal dialog then gets the room product,
 * number, name, height and offset. Next the user picks a start point, and a jig collects the
 * reference points. An AddNewRoomCommand is sent and, on success, the new room becomes the
 * selection. Everything runs inside a nested async lifetime that is disposed when the method
 * exits. Repository calls resume on the CAD thread before the document or UI is touched again.
 */
using System;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Services;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadViewDocuments;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Room.Events;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Eldeza.CadRoom.Commands.Resources;
using Eldeza.CadRoom.Commands.ViewModels;
using Eldeza.CadRoom.Commands.Views;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductSelectionSet;
using Eldeza.RepositoryCommands.Client;
using static Guard.ThrowIf;
using Prisarix.CadInterop.Services;
using Prisarix.Extensions;
using Eldeza.CadCommands.Utils;

namespace Eldeza.CadRoom.Commands;

/// <summary>
/// "ELDEZA_ADD_ROOM" is also the command the context menu executor runs, so renaming needs both
/// places.
/// </summary>
[ProjectDocumentCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_ADD_ROOM",
    typeof(AddRoomCommandDescriptionProvider),
    Prisarix.CadInterop.Commands.ModalCadCommandType.None)]
internal sealed class AddRoomCadCommand : IProjectDocumentCommand
{
    private readonly IAsyncLifetime _lifetime;
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentTemporaryViewRepresentationMediatorFactory _viewRepresentationMediatorFactory;
    private readonly IFactory<ModelId, bool, IConcurrentAddRoomViewModel> _addRoomViewModelFactory;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

    public AddRoomCadCommand(
        IAsyncLifetime lifetime,
        IModalWindowService modalWindowService,
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
        IFactory<ModelId, bool, IConcurrentAddRoomViewModel> addRoomViewModelFactory,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        Argument.IsNull(validator, nameof(validator));
        Argument.IsNull(lifetime, nameof(lifetime));
        Argument.IsNull(modalWindowService, nameof(modalWindowService));
        Argument.IsNull(commandsClient, nameof(commandsClient));
        Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Argument.IsNull(viewRepresentationMediatorFactory, nameof(viewRepresentationMediatorFactory));
        Argument.IsNull(addRoomViewModelFactory, nameof(addRoomViewModelFactory));


        _lifetime = lifetime;
        _modalWindowService = modalWindowService;
        _viewRepresentationMediatorFactory = viewRepresentationMediatorFactory;
        _addRoomViewModelFactory = addRoomViewModelFactory;
        _validator = validator;
        _eventPublisher = eventPublisher;
        _commandsClient = commandsClient;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters, out string errorString)
    {
        return _validator.CanExecute(parameters, out errorString);
    }

    public async CadTask InvokeAsync(
        CadCommandEnvironmentProvider provider,
        ProjectDocumentCommandParameters parameters)
    {
        Argument.IsNull(provider, nameof(provider));
        Argument.IsNull(parameters, nameof(parameters));

        // The view model gets this nested lifetime, so it ends with the command, early returns
        // included.
        var asyncNestedLifetime = _lifetime.CreateAsyncLifetime();

        await using (asyncNestedLifetime.ConfigureAwait(false))
        {
            // This query must come first because its result is a factory argument for the view
            // model.
            var hasCurrentConstruction = await HasCurrentConstructionAsync(parameters.ViewId);

            var viewModel = _addRoomViewModelFactory.Create(
                asyncNestedLifetime,
                parameters.ProductId,
                hasCurrentConstruction);

            // With no room-capable products there is nothing to choose, so a message is printed
            // instead of showing the dialog.
            if (viewModel.AllRoomProducts.IsEmpty())
            {
                var inputManager = provider.CadEnvironment.InputManager;
                inputManager.Print(Strings.NoComponentsFoundContainingRoomOption);
                return;
            }

            var window = new AddRoomWindow(viewModel);

            var dialogResult = _modalWindowService.ShowDialogOnOwner(window);

            // A null result (window closed without a result) and false are both treated as cancel.
            if (!dialogResult.HasValue || !dialogResult.GetValueOrDefault())
            {
                return;
            }

            var dwgScale = parameters.DwgViewDataEntry!.GetDwgScaleOrDefault();

            var inputManager1 = provider.CadEnvironment.InputManager;

            if (!inputManager1.TryGetPoint(
                    parameters.Document,
                    (double)dwgScale,
                    Strings.SelectStartPoint,
                    out var startPoint,
                    out _))
            {
                return;
            }

            using var addRoomJig = new AddRoomJig(
                provider.CadEnvironment,
                parameters,
                _viewRepresentationMediatorFactory);

            // The jig starts from the picked start point, and a cancelled acquisition ends the
            // command.
            if (!addRoomJig.AcquireReferencePoints(parameters.Document, startPoint, out var referencePoints))
            {
                return;
            }

            // A polygon needs three points: a list of two points is rejected, while three pass.
            if (referencePoints.Count <= 2)
            {
                var inputManager = provider.CadEnvironment.InputManager;
                inputManager.Print(Strings.AtLeastThreePointsRequired);
                return;
            }

            var selectedRoomProduct = viewModel.SelectedRoomProduct;
            // This guard covers an accepted dialog with no product selected, before the
            // null-forgiving access below.
            Variable.IsNull(selectedRoomProduct, nameof(selectedRoomProduct));

            var command = new AddNewRoomCommand(
                parameters.ProductId,
                selectedRoomProduct!.RepositoryObjectId.ModelId,
                parameters.ViewId,
                viewModel.Number,
                viewModel.Name,
                viewModel.Height,
                viewModel.IsOffsetEnabled,
                viewModel.Offset,
                referencePoints);

            // Resuming on the CAD thread keeps the selection and event calls below on that thread.
            var result = await _commandsClient.ExecuteCommandAsync(command)
                .ContinueOnCadThread();

            // On failure the error goes to PrintError and the command ends; on success the output
            // is the new room's id.
            if (!result.TryGetAndHandleCommandOutput(PrintError, out var roomId))
            {
                return;
            }

            // The selection is cleared first, so the published event leaves only the new room
            // selected.
            parameters.Document.ClearSelectionSet();
            _eventPublisher.Publish(typeof(object), new SelectionSetChangedEventArgs(roomId.AsUntyped(), this));
        }
    }

    /// <summary>
    /// Returns true only when the candidates query succeeds and yields a current construction id; a
    /// failed query counts as no construction.
    /// </summary>
    private async CadTask<bool> HasCurrentConstructionAsync(ViewId viewId)
    {
        var command = new SelectViewCurrentConstructionCandidatesCommand(viewId);

        var result = await _commandsClient
            .ExecuteCommandAsync(command)
            .ContinueOnCadThread();

        return result.TryGetOutput(out ViewCurrentConstructionCandidates? candidates) &&
               candidates.TryGetCurrentConstructionId(out _);
    }

    /// <summary>
    /// Errors are shown as notifications at error level, not printed on the command line.
    /// </summary>
    private void PrintError(string error)
    {
        _eventPublisher.PublishNotification(error, NotificationLevel.Error);
    }
}

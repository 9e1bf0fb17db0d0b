/*
 * Removes one vertex from the clip contour of a view clip reference chosen in the drawing.
 * InvokeAsync runs a fixed sequence: pick one top-level entity, resolve it to a
 * ViewClipReferenceRepresentation, check that the contour can lose a vertex, ask for the point to
 * remove, then send a RemovePointFromViewClipReferenceCommand through the repository commands
 * client. A failed step ends the command with an already completed task, and only the vertex-count
 * check tells the user why.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.Editor.Basic.Events.ViewReferences;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

using Prisarix.CadInterop.Services;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences;

[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_REMOVE_POINT_FROM_VIEW_CLIP_REFERENCE", typeof(RemovePointFromViewClipReferenceCommandDescriptionProvider), ModalCadCommandType.CommandStackMember)]
internal sealed class RemovePointFromViewClipReferenceCadCommand: IProjectDocumentCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator _validator;

    public RemovePointFromViewClipReferenceCadCommand(IConcurrentRepositoryCommandsClient commandsClient, IConcurrentEventPublisher eventPublisher, IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator validator)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));

        _commandsClient = commandsClient;
        _eventPublisher = eventPublisher;
        _validator = validator;
    }

    /// <summary>
    /// Whether the command may run is decided entirely by the documentation-sheet validator, and
    /// this class adds no conditions of its own.
    /// </summary>
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string? errorString)
        => _validator.CanExecute(canExecuteParameters, out errorString);

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        var objectId = ObjectId.Null;
        // A failed or cancelled pick ends the command without any message.
        if (!parameters.Document.SelectionSetManager.TrySelectOneTopLevelEntityIfNotSelected(Strings.SelectEntity, out objectId))
            return CadTask.CompletedTask;

        // An entity that is not a view clip reference is dropped the same way, without a
        // notification.
        if (!ViewRepresentationProvider.TryGetViewRepresentation<ViewClipReferenceRepresentation>(provider.CadEnvironment.OpenCadObjectService, objectId, out var viewClipReferenceRepresentation))
            return CadTask.CompletedTask;

        // This check runs before the point prompt, so the user is never asked for a point that
        // could not be removed. Its warning is the only failure in this method that reaches the
        // user.
        if (!ClipContourVertexEdit.CanRemoveVertex(viewClipReferenceRepresentation.ContourVertexCount))
        {
            _eventPublisher.PublishNotification(ClipContourValidationError.TooFewVertices.ToMessage(), NotificationLevel.Warning);
            return CadTask.CompletedTask;
        }

        var pointToRemove = default(Position3D);
        var monitorData = default(MonitorData);
        // The DWG scale of the view data entry, or its default, goes to the point input along with
        // the prompt text.
        if (!provider.CadEnvironment.InputManager.TryGetPoint(parameters.Document,
                                                              parameters.DwgViewDataEntry.GetDwgScaleOrDefault(),
                                                              Strings.SpecifyPointToRemove,
                                                              out pointToRemove,
                                                              out monitorData))
        {
            return CadTask.CompletedTask;
        }

        // The command carries the picked position, not a vertex index, together with the family id
        // of the reference. The returned task is already complete, so nothing here waits for the
        // command to be applied.
        _commandsClient.SendCommand(new RemovePointFromViewClipReferenceCommand(viewClipReferenceRepresentation.Id.GetFamilyId(), pointToRemove));

        return CadTask.CompletedTask;
    }
}

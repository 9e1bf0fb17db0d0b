/*
 * Turns a selection of exactly one graphic symbol into a one-element instance set that is recorded
 * in the shared selection set map for the command's view. InvokeAsync reads the document's current
 * selection without prompting and checks its size. It then resolves the single object to a graphic
 * symbol view representation and stores that symbol's untyped instance id under parameters.ViewId.
 * A failed check publishes an error notification and leaves the map untouched.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ProductSelectionSet;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_SHOW_GRAPHIC_SYMBOL_PROPERTY_PAGE", typeof(ShowGraphicSymbolPropertyPageCommandDescriptionProvider), ModalCadCommandType.NonModal)]
internal sealed class ShowGraphicSymbolPropertyPageCadCommand : IProjectDocumentCommand {

    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentSelectionSetMap _selectionSetMap;

    public ShowGraphicSymbolPropertyPageCadCommand(IConcurrentEventPublisher eventPublisher, IConcurrentSelectionSetMap selectionSetMap) {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(selectionSetMap);
        _eventPublisher = eventPublisher;
        _selectionSetMap = selectionSetMap;
    }

    /// <summary>
    /// Always allowed; the checks for a single graphic symbol happen only at invocation.
    /// </summary>
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString) {
        errorString = string.Empty;
        return true;
    }

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters) {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);
        if (TryGetSelectedGraphicSymbolInstanceId(provider.CadEnvironment, parameters, out InstanceId instanceId)) {
            // Update is given a set that contains only this one id.
            _selectionSetMap.Update(parameters.ViewId, ConstantSet.Create(instanceId));
        }
        return CadTask.CompletedTask;
    }

    private bool TryGetSelectedGraphicSymbolInstanceId(CadEnvironment environment, ProjectDocumentCommandParameters parameters, out InstanceId instanceId) {
        SelectionSet selectionSet = default;
        parameters.Document.SelectionSetManager.GetSelectionSet(out selectionSet);
        // Empty is the result on every failure path, because both early returns come after this
        // assignment.
        instanceId = InstanceId.Empty;
        // Two selected objects, or none, fail here with the same message; the graphic symbol check
        // runs only on a single item.
        if (selectionSet.Items.Count != 1) {
            _eventPublisher.PublishNotification(Strings.ExactlyOneObjectMustBeSelected, NotificationLevel.Error);
            return false;
        }

        ObjectId objectId = selectionSet.Ids.First();
        if (!ViewRepresentationProvider.TryGetViewRepresentation(environment.OpenCadObjectService, objectId, out IGraphicSymbolViewRepresentation graphicSymbolViewRepresentation)) {
            _eventPublisher.PublishNotification(Strings.SelectedObjectMustBeGraphicSymbol, NotificationLevel.Error);
            return false;
        }

        // AsUntyped converts the symbol's typed id into the InstanceId the map stores.
        instanceId = graphicSymbolViewRepresentation.Id.AsUntyped();
        return true;
    }
}

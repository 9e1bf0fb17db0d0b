/*
 * Highlights on the view the product instances bound to the selected leaders or graphic symbols.
 * InvokeAsync first makes sure top-level entities are selected, prompting if none are, and stops
 * without any message if that fails. It then passes a lazy sequence of bound instance ids to the
 * highlighter. Each selected object is resolved to a view representation and the status of its
 * bound id, and an object that fails adds a warning message instead of an id. The warnings, with
 * duplicates removed, are published once the sequence has been enumerated to its end.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadContextMenu.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// The command is registered as non-modal under the same name the matching menu builder emits.
/// CanExecute always allows it, so the selection checks in InvokeAsync are the only gate.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_SHOW_BOUND_PRODUCT_INSTANCE", typeof(ShowBoundProductInstancesCommandDescriptionProvider), ModalCadCommandType.NonModal)]
internal sealed class ShowBoundProductInstancesCadCommand : IProjectDocumentCommand {

    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentProductInstanceHighlighter _productInstanceHighlighter;

    public ShowBoundProductInstancesCadCommand(IConcurrentEventPublisher eventPublisher, IConcurrentProductInstanceHighlighter productInstanceHighlighter) {
        Guard.ThrowIf.Argument.IsNull(productInstanceHighlighter);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        _eventPublisher = eventPublisher;
        _productInstanceHighlighter = productInstanceHighlighter;
    }

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters) {
        Guard.ThrowIf.Argument.IsNull(parameters);
        Guard.ThrowIf.Argument.IsNull(provider);
        // No notification is published on this exit, unlike the per-object failures collected
        // below.
        if (!parameters.Document.SelectionSetManager.TrySelectTopLevelEntitiesIfNotSelected(Strings.SelectLeadersOrGraphicSymbols, out SelectedObjectIdsCollection selectedObjects)) {
            return CadTask.CompletedTask;
        }

        // Nothing is resolved yet. The iterator runs only as the highlighter enumerates it, so
        // per-object lookups and the warnings happen during that call.
        IEnumerable<ProductInstanceId> boundProductInstances = GetBoundProductInstances(provider, selectedObjects);
        _productInstanceHighlighter.HighlightProductInstancesOnView(provider.CadEnvironment, parameters, boundProductInstances);
        return CadTask.CompletedTask;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString) {
        errorString = string.Empty;
        return true;
    }

    private IEnumerable<ProductInstanceId> GetBoundProductInstances(CadCommandEnvironmentProvider provider, SelectedObjectIdsCollection selectedObjects) {
        // Collecting messages in a set removes duplicates: five selected lines without a view
        // representation produce one warning, not five.
        HashSet<string> errors = new();
        OpenCadObjectService openService = provider.CadEnvironment.OpenCadObjectService;
        foreach (ObjectId objectId in selectedObjects) {
            if (!TryGetBoundProductInstanceId(openService, objectId, out ProductInstanceId productInstanceId, out string description)) {
                errors.Add(description);
                continue;
            }

            yield return productInstanceId;
        }
        // This loop is reached only after the last id has been yielded, so a consumer that stops
        // enumerating early publishes no warnings.
        foreach (string error in errors) {
            _eventPublisher.PublishNotification(error, NotificationLevel.Warning);
        }
    }

    private static bool TryGetBoundProductInstanceId(OpenCadObjectService openService, ObjectId objectId, out ProductInstanceId boundProductInstanceId,
        [MaybeNullWhen(true)] out string errorDescription) {
        boundProductInstanceId = default;
        errorDescription = null;
        // An object with no view representation that has a bound instance is reported as a wrong
        // selection, not as a missing binding.
        if (!ViewRepresentationProvider.TryGetViewRepresentation(openService, objectId, out IViewRepresentationWithBoundInstance representationWithBoundInstance)) {
            errorDescription = Strings.LeaderOrGraphicSymbolMustBeSelected;
            return false;
        }

        return TryGetLeaderBoundInstance(representationWithBoundInstance, out boundProductInstanceId, out errorDescription);
    }

    private static bool TryGetLeaderBoundInstance(IViewRepresentationWithBoundInstance representationWithBoundInstance, out ProductInstanceId boundProductInstanceId,
        [MaybeNullWhen(true)] out string errorDescription) {
        errorDescription = null;
        // Value is copied out before the status is checked, so on failure the out id holds
        // whatever the bound id carried rather than the default.
        BoundProductInstanceId id = representationWithBoundInstance.GetBoundProductInstanceId();
        boundProductInstanceId = id.Value;
        switch (id.Status) {
            case StatusOfBoundProductInstanceId.Valid:
                return true;
            case StatusOfBoundProductInstanceId.NoBoundInstance:
                errorDescription = Strings.NoLeaderBoundProductInstance;
                return false;
            case StatusOfBoundProductInstanceId.NoInfoAboutBoundInstance:
                errorDescription = Strings.FailedToGetInformationAboutTheBoundProductInstance;
                return false;
            // Any status other than the three handled ones throws instead of being reported as a
            // failure.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }
}

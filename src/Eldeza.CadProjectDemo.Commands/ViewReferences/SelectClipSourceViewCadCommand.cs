/*
 * Selects, in the project tree, the view that a chosen view clip reference takes its content from.
 * The user picks one top-level entity, which is resolved to a ViewClipReferenceRepresentation, and
 * its SourceViewId is passed to the clip source view navigator. An error notification is published
 * only when the navigator reports failure.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Eldeza.ProductViewsNavigation;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;

using Prisarix.CadInterop.Services;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences;

[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_SELECT_CLIP_SOURCE_VIEW_IN_PROJECT_MANAGER", typeof(SelectClipSourceViewCommandDescriptionProvider), ModalCadCommandType.CommandStackMember)]
internal sealed class SelectClipSourceViewCadCommand: IProjectDocumentCommand
{
    private readonly IConcurrentClipSourceViewNavigator _clipSourceViewNavigator;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public SelectClipSourceViewCadCommand(IConcurrentClipSourceViewNavigator clipSourceViewNavigator, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(clipSourceViewNavigator, nameof(clipSourceViewNavigator));

        _clipSourceViewNavigator = clipSourceViewNavigator;
        _eventPublisher = eventPublisher;
    }

    /// <summary>
    /// This always allows execution and returns an empty error string, so nothing is checked before
    /// InvokeAsync runs.
    /// </summary>
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string? errorString)
    {
        errorString = string.Empty;
        return true;
    }

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        var objectId = ObjectId.Null;
        // A cancelled pick, or an entity that is not a view clip reference, ends the command
        // quietly with no notification.
        if (!parameters.Document.SelectionSetManager.TrySelectOneTopLevelEntityIfNotSelected(Strings.SelectEntity, out objectId))
            return CadTask.CompletedTask;

        if (!ViewRepresentationProvider.TryGetViewRepresentation<ViewClipReferenceRepresentation>(provider.CadEnvironment.OpenCadObjectService, objectId, out var viewClipReferenceRepresentation))
            return CadTask.CompletedTask;

        // A false result from the navigator is reported as an error notification. Every path, this
        // one included, returns an already completed task.
        if (!_clipSourceViewNavigator.TrySelectSourceViewInTree(viewClipReferenceRepresentation.SourceViewId))
            _eventPublisher.PublishNotification(Strings.ClipSourceViewUnavailable, NotificationLevel.Error);

        return CadTask.CompletedTask;
    }
}

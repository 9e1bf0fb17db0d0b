/*
 * Modal project-document command that opens the source view of a view clip reference. It uses the
 * single selected top-level entity, or prompts for one. The entity is resolved to a clip
 * reference, and the navigator is asked to open its source view, with a warning when that fails.
 * All work is done before returning, so an already completed task is returned on every path.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadCommands.Utils;
using Eldeza.CadViewDocuments;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Eldeza.ProductViewsNavigation;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences;

/// <summary>
/// Registered under the ELDEZA_COMMON group as ELDEZA_OPEN_CLIP_SOURCE_VIEW, the name the
/// context-menu builder sends.
/// </summary>
[ProjectDocumentCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_OPEN_CLIP_SOURCE_VIEW",
    typeof(OpenClipSourceViewCommandDescriptionProvider),
    ModalCadCommandType.Modal)]
internal sealed class OpenClipSourceViewCadCommand : IProjectDocumentCommand
{
    // Fields ---------------------------------

    private readonly IConcurrentClipSourceViewNavigator _clipSourceViewNavigator;
    private readonly IConcurrentEventPublisher _eventPublisher;

    // Constructors ---------------------------

    public OpenClipSourceViewCadCommand(
        IConcurrentClipSourceViewNavigator clipSourceViewNavigator,
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(clipSourceViewNavigator);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _clipSourceViewNavigator = clipSourceViewNavigator;
        _eventPublisher = eventPublisher;
    }

    // Methods --------------------------------

    public bool CanExecute(
        ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
        out string errorString)
    {
        // The command is always executable; selection and type checks happen in InvokeAsync
        // instead.
        errorString = string.Empty;

        return true;
    }

    public CadTask InvokeAsync(
        CadCommandEnvironmentProvider provider,
        ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);

        // When no entity is selected or picked, the command ends without a message.
        if (!parameters.Document.SelectionSetManager.TrySelectOneTopLevelEntityIfNotSelected(
                Strings.SelectEntity,
                out var objectId))
        {
            return CadTask.CompletedTask;
        }

        // An entity that is not a view clip reference also ends the command silently.
        if (!ViewRepresentationProvider.TryGetViewRepresentation(
                provider.CadEnvironment.OpenCadObjectService,
                objectId,
                out ViewClipReferenceRepresentation? viewClipReference))
        {
            return CadTask.CompletedTask;
        }

        // the source view may not be available - only a notification is published then

        if (!_clipSourceViewNavigator.TryOpenSourceView(viewClipReference.SourceViewId))
        {
            _eventPublisher.PublishNotification(
                Strings.ClipSourceViewUnavailable,
                NotificationLevel.Warning);
        }

        return CadTask.CompletedTask;
    }
}

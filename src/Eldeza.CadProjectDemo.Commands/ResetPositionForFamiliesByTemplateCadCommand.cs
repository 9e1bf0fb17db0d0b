/*
 * Implements the CAD command ELDEZA_RESET_OPTION_POSITION_TO_TEMPLATED, the name issued by the
 * position-reset context-menu entry. CanExecute defers to the non-template project document
 * validator. InvokeAsync asks the selector for families placed by view template in the document's
 * selection. If that selection fails, it stops silently. Otherwise it warns when some selected
 * objects were unsupported and then sends one reset command covering every family id found.
 */
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Database;

using Eldeza.CadCommands;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadCommands.Attributes;
using Eldeza.Notification;
using Eldeza.EventBroker;
using Eldeza.CadPlatform.Tasks;
using Eldeza.RepositoryCommands.Client;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectDocumentCadCommand
(
    "ELDEZA_COMMON",
    "ELDEZA_RESET_OPTION_POSITION_TO_TEMPLATED",
    typeof( ResetPositionForFamiliesByTemplateCommandDescriptionProvider ),
    ModalCadCommandType.Automodal
)]
internal sealed class ResetPositionForFamiliesByTemplateCadCommand : IProjectDocumentCommand
{
    /// <summary>
    /// Sends the single reset command built from the selection.
    /// </summary>
    private readonly IConcurrentRepositoryCommandsClient                               _commandsClient;
    /// <summary>
    /// Decides availability for CanExecute, including the error text shown when the command is
    /// refused.
    /// </summary>
    private readonly IConcurrentNonTemplateProjectDocumentCommandExecutionValidator    _validator;
    /// <summary>
    /// Picks families placed by view template from the current selection and reports whether any
    /// unsupported items were seen.
    /// </summary>
    private readonly IConcurrentFamiliesByTemplateSelector                                  _familiesByTemplateSelector;
    /// <summary>
    /// Publishes the warning notification when part of the selection is unsupported.
    /// </summary>
    private readonly IConcurrentEventPublisher                                              _eventPublisher;

    public ResetPositionForFamiliesByTemplateCadCommand
    (
        IConcurrentRepositoryCommandsClient?                          commandsClient,
        IConcurrentNonTemplateProjectDocumentCommandExecutionValidator?    validator,
        IConcurrentFamiliesByTemplateSelector?                                  familiesByTemplateSelector,
        IConcurrentEventPublisher?                                              eventPublisher
    )
        : base()
    {
        // After these guards, every field is non-null.
        Guard.ThrowIf.Argument.IsNull( validator,                   nameof( validator                   ) );
        Guard.ThrowIf.Argument.IsNull( commandsClient,              nameof( commandsClient              ) );
        Guard.ThrowIf.Argument.IsNull( familiesByTemplateSelector,  nameof( familiesByTemplateSelector  ) );
        Guard.ThrowIf.Argument.IsNull( eventPublisher,              nameof( eventPublisher              ) );

        _commandsClient              = commandsClient;
        _validator                   = validator;
        _familiesByTemplateSelector  = familiesByTemplateSelector;
        _eventPublisher              = eventPublisher;
    }

    /// <summary>
    /// Passes the parameters and error string straight through; this class adds no checks of its
    /// own.
    /// </summary>
    public bool CanExecute(
        ProjectDocumentCommandCanExecuteParameters  canExecuteParameters,
        out string                                  errorString )
    {
        return _validator.CanExecute( canExecuteParameters, out errorString );
    }

    public CadTask InvokeAsync
    (
        CadCommandEnvironmentProvider       provider,
        ProjectDocumentCommandParameters    parameters )
    {
        Guard.ThrowIf.Argument.IsNull( provider,    nameof( provider    ) );
        Guard.ThrowIf.Argument.IsNull( parameters,  nameof( parameters  ) );

        // A failed selection ends the command without a notification or a sent command.
        if ( !_familiesByTemplateSelector.TrySelectFamiliesByViewTemplate( parameters.Document.SelectionSetManager, provider.CadEnvironment, out var selectionResult ) )
            return CadTask.CompletedTask;

        // The warning does not stop the command; the supported families in the selection are still
        // reset.
        if ( selectionResult.UnsupportedItemsWereMet )
            _eventPublisher.PublishNotification( Resources.Strings.CommandIsNotApplicableForSomeSelectedObjects( Editor.Basic.Events.Resources.Strings.ResetOptionPositionToTemplated ), NotificationLevel.Warning );

        // All selected family ids go into one command rather than one command per family.
        var command = new ResetPositionForFamiliesByTemplateCommand( selectionResult.FamilyByTemplateIds );

        _commandsClient.SendCommand( command );

        // Completes at once; the sent command's outcome is not awaited.
        return CadTask.CompletedTask;
    }
}

/*
 * Registers an automodal project-document CAD command that lets the user select template-based
 * families and sends a repository command to reset their properties. InvokeAsync runs selection
 * through the families selector, publishes a warning when the selection held unsupported items,
 * then sends one command carrying the selected family ids. CanExecute hands the decision entirely
 * to the validator. This class only selects and dispatches, so no reset logic lives here.
 */
using Prisarix.CadInterop.Commands;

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

/// <summary>
/// Resets properties of template-based families to their template; unlike the position reset it
/// uses the non-leader-template validator.
/// </summary>
[ProjectDocumentCadCommand
(
    "ELDEZA_COMMON",
    "ELDEZA_RESET_OPTION_PROPERTIES_TO_TEMPLATED",
    typeof( ResetPropertiesForFamiliesByTemplateCommandDescriptionProvider ),
    ModalCadCommandType.Automodal
)]
internal sealed class ResetPropertiesForFamiliesByTemplateCadCommand : IProjectDocumentCommand
{
    /// <summary>
    /// All four dependencies are assigned once in the constructor and are non-null from then on.
    /// </summary>
    private readonly IConcurrentRepositoryCommandsClient                                           _commandsClient;
    /// <summary>
    /// The validator alone decides whether the command may run, including the error text shown when
    /// it may not.
    /// </summary>
    private readonly IConcurrentNonLeaderTemplateProjectDocumentCommandExecutionValidator _validator;
    private readonly IConcurrentFamiliesByTemplateSelector                                               _familiesByTemplateSelector;
    private readonly IConcurrentEventPublisher                                                           _eventPublisher;

    public ResetPropertiesForFamiliesByTemplateCadCommand
    (
        IConcurrentRepositoryCommandsClient?                       commandsClient,
        IConcurrentNonLeaderTemplateProjectDocumentCommandExecutionValidator? validator,
        IConcurrentFamiliesByTemplateSelector?                               familiesByTemplateSelector,
        IConcurrentEventPublisher?                                           eventPublisher
    )
        : base()
    {
        // Each null argument throws here, and the first null in this order is the one reported, so
        // the fields below never hold null.
        Guard.ThrowIf.Argument.IsNull( commandsClient,              nameof( commandsClient              ) );
        Guard.ThrowIf.Argument.IsNull( validator,                   nameof( validator                   ) );
        Guard.ThrowIf.Argument.IsNull( familiesByTemplateSelector,  nameof( familiesByTemplateSelector  ) );
        Guard.ThrowIf.Argument.IsNull( eventPublisher,              nameof( eventPublisher              ) );

        _commandsClient              = commandsClient;
        _validator                   = validator;
        _familiesByTemplateSelector  = familiesByTemplateSelector;
        _eventPublisher              = eventPublisher;
    }

    /// <summary>
    /// Every path returns an already completed task, so callers cannot await the reset itself, only
    /// the selection and dispatch.
    /// </summary>
    public CadTask InvokeAsync
    (
        CadCommandEnvironmentProvider       provider,
        ProjectDocumentCommandParameters    parameters
    )
    {
        Guard.ThrowIf.Argument.IsNull( provider,    nameof( provider    ) );
        Guard.ThrowIf.Argument.IsNull( parameters,  nameof( parameters  ) );

        // Accepts families made by any template kind, not only view templates as the position
        // reset does.
        if ( !_familiesByTemplateSelector.TrySelectFamiliesByAnyTemplate( parameters.Document.SelectionSetManager, provider.CadEnvironment, out var selectionResult ) )
            return CadTask.CompletedTask;

        // Unsupported items in the selection produce a warning but do not stop the reset for the
        // rest.
        if ( selectionResult.UnsupportedItemsWereMet )
            _eventPublisher.PublishNotification( Resources.Strings.CommandIsNotApplicableForSomeSelectedObjects( Editor.Basic.Events.Resources.Strings.ResetOptionPropertiesToTemplated ), NotificationLevel.Warning );

        // The command carries only the ids from the selection result, never the raw selection.
        var command = new ResetPropertiesForFamiliesByTemplateCommand( selectionResult.FamilyByTemplateIds );

        // The send result is not checked, and no notification follows a successful send.
        _commandsClient.SendCommand( command );

        return CadTask.CompletedTask;
    }

    public bool CanExecute(
        ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString )
    {
        // The validator's result and error string are passed through unchanged.
        return _validator.CanExecute( canExecuteParameters, out errorString );
    }
}

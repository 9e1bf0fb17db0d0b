/*
 * Defines the project-document CAD command that applies both leaders and the graphic symbol from
 * view templates. Its code matches the graphic-symbol-only command except for the command name,
 * the description provider and the combined flags that Assignment returns, which the inherited
 * logic reads to decide what to apply.
 */
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.EventBroker;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;

namespace Eldeza.CadProjectDemo.Commands.AssignmentByViewTemplate.CadCommands;

/// <summary>
/// Has the same group and modal behaviour as the graphic-symbol command: it runs outside
/// interactive modal commands and needs an open project document.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_ASSIGN_LEADERS_AND_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE", typeof(AssignLeadersAndGraphicSymbolByViewTemplateCommandDescriptionProvider), ModalCadCommandType.ExecuteOutOfInteractiveModalCommands)]
internal sealed class AssignLeadersAndGraphicSymbolByViewTemplateCadCommand : FamilyByViewTemplateAssignPossibilityCadCommand
{
    /// <summary>
    /// Services reach the base in the order validator, event publisher, assignment checker,
    /// commands client.
    /// </summary>
    public AssignLeadersAndGraphicSymbolByViewTemplateCadCommand(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentViewTemplateAssignmentChecker assignmentChecker
        ) : base(validator, eventPublisher, assignmentChecker, commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(assignmentChecker, nameof(assignmentChecker));
    }

    /// <summary>
    /// Both flags are combined, so the assignment counts as applied only when leaders and the
    /// symbol both are.
    /// </summary>
    protected override ViewTemplateAssignment Assignment => ViewTemplateAssignment.AssignLeader | ViewTemplateAssignment.AssignGraphicSymbol;

}

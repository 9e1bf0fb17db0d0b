/*
 * Defines a CAD command for an open project document whose own code only gathers its services and
 * picks what to assign: the graphic symbol flag on its own. The constructor passes the four
 * services to the base class and checks each for null, and the inherited command reads Assignment
 * to choose the view template flags it works with.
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
/// Runs outside of interactive modal commands and needs an open project document.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_ASSIGN_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE", typeof(AssignGraphicSymbolByViewTemplateCommandDescriptionProvider), ModalCadCommandType.ExecuteOutOfInteractiveModalCommands)]
internal sealed class AssignGraphicSymbolByViewTemplateCadCommand : FamilyByViewTemplateAssignPossibilityCadCommand
{
    /// <summary>
    /// The base call lists the services in another order, validator first and commands client last,
    /// so a new parameter must go in the right position there.
    /// </summary>
    public AssignGraphicSymbolByViewTemplateCadCommand(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentViewTemplateAssignmentChecker assignmentChecker
        ) : base(validator, eventPublisher, assignmentChecker, commandsClient)
    {
        // Each null service throws here, naming the missing parameter.
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(assignmentChecker, nameof(assignmentChecker));
    }

    /// <summary>
    /// Assigns only the graphic symbol; leaders are left untouched.
    /// </summary>
    protected override ViewTemplateAssignment Assignment => ViewTemplateAssignment.AssignGraphicSymbol;
}

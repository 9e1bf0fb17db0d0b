/*
 * Defines the modal project-document command that excludes the selected product instances from
 * both leader and graphic symbol assignment by view template. The shared base does the work; this
 * class supplies the combined exclude flags and its registration.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.EventBroker;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.AssignmentByViewTemplate.CadCommands
{
    /// <summary>
    /// The registered name equals the CadCommandName of the matching do-not-assign menu builder, so
    /// the two must change together.
    /// </summary>
    [ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_DO_NOT_ASSIGN_LEADERS_AND_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE", typeof(DoNotAssignLeadersAndGraphicSymbolByViewTemplateCommandDescriptionProvider), Prisarix.CadInterop.Commands.ModalCadCommandType.Modal)]
    internal sealed class DoNotAssignLeadersAndGraphicSymbolByViewTemplateCadCommand : FamilyByViewTemplateAssignPossibilityCadCommand
    {
        /// <summary>
        /// The base takes these dependencies in the order validator, publisher, checker, client.
        /// </summary>
        public DoNotAssignLeadersAndGraphicSymbolByViewTemplateCadCommand(
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentModelProjectDocumentCommandExecutionValidator validator,
            IConcurrentEventPublisher eventPublisher,
            IConcurrentViewTemplateAssignmentChecker assignmentChecker) 
            
            : base(validator, eventPublisher, assignmentChecker, commandsClient)
        {
            // The base constructor has already validated and stored these arguments by the time
            // this body runs.
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(assignmentChecker, nameof(assignmentChecker));
        }

        /// <summary>
        /// Both flags are passed in one value, so the checker is asked about the combination and
        /// the repository receives a single command covering both.
        /// </summary>
        protected override ViewTemplateAssignment Assignment => ViewTemplateAssignment.ExcludeLeader | ViewTemplateAssignment.ExcludeGraphicSymbol;
    }
}

/*
 * Defines the modal project-document command that excludes the selected product instances from
 * graphic symbol assignment by view template. All selection, filtering and sending happen in the
 * shared base; this class supplies the ExcludeGraphicSymbol flag and its registration.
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
    /// The registered name equals the CadCommandName of the do-not-assign graphic symbol menu
    /// builder, so the two must change together.
    /// </summary>
    [ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_DO_NOT_ASSIGN_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE", typeof(DoNotAssignGraphicSymbolByViewTemplateCommandDescriptionProvider), Prisarix.CadInterop.Commands.ModalCadCommandType.Modal)]
    internal sealed class DoNotAssignGraphicSymbolByViewTemplateCadCommand : FamilyByViewTemplateAssignPossibilityCadCommand
    {
        /// <summary>
        /// The base takes these dependencies in the order validator, publisher, checker, client.
        /// </summary>
        public DoNotAssignGraphicSymbolByViewTemplateCadCommand(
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
        /// Used by the base both to skip instances where this exclusion is already applied and as
        /// the payload of the repository command.
        /// </summary>
        protected override ViewTemplateAssignment Assignment => ViewTemplateAssignment.ExcludeGraphicSymbol;
    }
}

/*
 * Defines the modal project-document command that excludes the selected product instances from
 * leader assignment by view template. The shared base does the work; this class supplies the
 * ExcludeLeader flag and its registration.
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
    /// The registered name equals the CadCommandName of the do-not-assign leaders menu builder, so
    /// the two must change together.
    /// </summary>
    [ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_DO_NOT_ASSIGN_LEADERS_BY_VIEW_TEMPLATE", typeof(DoNotAssignLeadersByViewTemplateCommandDescriptionProvider), Prisarix.CadInterop.Commands.ModalCadCommandType.Modal)]
    internal sealed class DoNotAssignLeadersByViewTemplateCadCommand : FamilyByViewTemplateAssignPossibilityCadCommand
    {
        /// <summary>
        /// The base takes these dependencies in the order validator, publisher, checker, client.
        /// </summary>
        public DoNotAssignLeadersByViewTemplateCadCommand(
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
        /// Used by the base to skip already excluded instances and as the value sent in the
        /// repository command.
        /// </summary>
        protected override ViewTemplateAssignment Assignment => ViewTemplateAssignment.ExcludeLeader;
    }
}

/*
 * Defines the modal project-document command that assigns leaders by view template to the selected
 * product instances. Selection, filtering of instances that already have the assignment, the
 * warning and the repository call all happen in the shared base; this class contributes only the
 * AssignLeader flag and its registration.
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
    /// Registers this command under the name "ELDEZA_ASSIGN_LEADER_BY_VIEW_TEMPLATE", the same
    /// string the leader menu builder returns as its CadCommandName, so the two must change
    /// together.
    /// </summary>
    [ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_ASSIGN_LEADER_BY_VIEW_TEMPLATE", typeof(AssignLeadersByViewTemplateCommandDescriptionProvider), Prisarix.CadInterop.Commands.ModalCadCommandType.Modal)]
    internal sealed class AssignLeadersByViewTemplateCadCommand : FamilyByViewTemplateAssignPossibilityCadCommand
    {
        /// <summary>
        /// The base takes the same four dependencies in a different parameter order: validator,
        /// publisher, checker, client.
        /// </summary>
        public AssignLeadersByViewTemplateCadCommand(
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
        /// The base uses this flag twice: to skip instances the checker reports as already having
        /// leaders assigned in the view, and as the value carried by the
        /// UpdateViewTemplateAssignmentCommand it sends.
        /// </summary>
        protected override ViewTemplateAssignment Assignment => ViewTemplateAssignment.AssignLeader;
    }
}

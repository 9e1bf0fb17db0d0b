/*
 * Turns a CAD selection into one repository command that changes view template assignment for
 * product instances in the current view. InvokeAsync gets a selection and maps each selected item
 * to product instance ids, either directly or through a view representation's bound instance. It
 * drops ids for which the checker reports the subclass's Assignment as already applied. If any
 * item could not be mapped, it publishes one warning. If at least one id remains, it sends a
 * single UpdateViewTemplateAssignmentCommand. All work runs before InvokeAsync returns an already
 * completed task.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadCommands.Utils;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.AssignmentByViewTemplate.CadCommands
{
    internal abstract class FamilyByViewTemplateAssignPossibilityCadCommand : IProjectDocumentCommand
    {
        private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentViewTemplateAssignmentChecker _assignmentChecker;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        /// <summary>
        /// Supplied by each subclass. It both filters instances in GetSupportedProductInstances and
        /// is the value sent to the repository.
        /// </summary>
        protected abstract ViewTemplateAssignment Assignment { get; }
        
        protected FamilyByViewTemplateAssignPossibilityCadCommand(
            IConcurrentModelProjectDocumentCommandExecutionValidator validator,
            IConcurrentEventPublisher eventPublisher,
            IConcurrentViewTemplateAssignmentChecker assignmentChecker,
            IConcurrentRepositoryCommandsClient commandsClient)
        {
            Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            Guard.ThrowIf.Argument.IsNull(assignmentChecker, nameof(assignmentChecker));
            Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

            _validator = validator;
            _eventPublisher = eventPublisher;
            _assignmentChecker = assignmentChecker;
            _commandsClient = commandsClient;
        }
        
        /// <summary>
        /// Availability is decided entirely by the injected validator, which also supplies the
        /// error text.
        /// </summary>
        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string? errorString) =>
            _validator.CanExecute(canExecuteParameters, out errorString);

        public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            // If no selection is obtained, the command ends without sending anything or publishing
            // a warning.
            if (!parameters.Document.SelectionSetManager.TrySelectAnyLevelEntitiesIfNotSelected(Strings.SelectObject, out var selectionSet))
                return CadTask.CompletedTask;

            var selectedInstanceIds = GetSupportedProductInstances(provider.CadEnvironment, selectionSet, parameters.ViewId);
            // An empty list means no command is sent. For example, if all three selected instances
            // already have the assignment, nothing is sent.
            if (!selectedInstanceIds.IsEmpty)
                SendRepositoryCommand(parameters.ViewId, selectedInstanceIds);

            return CadTask.CompletedTask;
        }

        /// <summary>
        /// The view id, the filtered instance ids and the Assignment flags all go into a single
        /// command, however many instances there are.
        /// </summary>
        private void SendRepositoryCommand(ViewId viewId, ConstantList<ProductInstanceId> selectedInstanceIds) =>
            _commandsClient.SendCommand(new UpdateViewTemplateAssignmentCommand(viewId, selectedInstanceIds, Assignment));

        private ConstantList<ProductInstanceId> GetSupportedProductInstances(CadEnvironment environment, SelectionSet selectionSet, ViewId viewId)
        {
            // The capacity is only a starting size. One selection item can yield several instance
            // ids, so the list can grow past the item count.
            var builder = ConstantList.CreateBuilder<ProductInstanceId>(selectionSet.Items.Count);
            var showErrorMessage = false;
            
            foreach (var selectionItem in selectionSet.Items)
            {
                // An unmappable item does not stop the loop: it sets the warning flag, and the
                // remaining items are still processed.
                if (!TryGetIdsOfSupportedProductInstances(selectionItem, environment.OpenCadObjectService, out var productInstancesIds))
                {
                    showErrorMessage = true;
                    continue;
                }

                foreach (var productInstanceId in productInstancesIds)
                {
                    // Checked per instance against the view. For example, if an item yields ids A,
                    // B and C and only B already has the assignment, then A and C are added.
                    if (_assignmentChecker.IsAlreadyApplied(Assignment, viewId, productInstanceId))
                        continue;
                    
                    builder.Add(productInstanceId);
                }
            }
            
            // At most one warning is published, however many items failed, and even when other
            // items succeeded. It is published before any command is sent.
            if (showErrorMessage)
                _eventPublisher.PublishNotification(Strings.CommandIsNotApplicableForSelectedObject, NotificationLevel.Warning);
            
            return builder.MoveToConstant();
        }
        
        private static bool TryGetIdsOfSupportedProductInstances(SelectionItem selectionItem, OpenCadObjectService openCadObjectService, out ConstantList<ProductInstanceId> productInstancesIds)
        {
            // Set up front so that every false return leaves the out value at default.
            productInstancesIds = default;

            // The first route: the item resolves directly to product instance ids at any level,
            // possibly several of them.
            if (SelectionUtils.TryGetAnyLevelProductInstanceIds(openCadObjectService, selectionItem, out var supportedInstanceIds))
            {
                productInstancesIds = supportedInstanceIds;
                return true;    
            }

            // The fallback route applies only to view representations that carry a bound instance.
            if (SelectionUtils.TryGetViewRepresentationsFromSelectionItem<IViewRepresentationWithBoundInstance>(openCadObjectService, selectionItem, out var viewRepresentations))
            {
                // Single takes exactly one representation from the item; zero or several would
                // throw instead of returning false.
                var singleViewRepresentation = viewRepresentations.Single();
                var boundInstanceId = singleViewRepresentation.GetBoundProductInstanceId();
                // A representation whose bound id is not valid counts as unsupported, so it
                // triggers the warning.
                if (!boundInstanceId.IsValid())
                    return false;
                
                // Wraps the single bound id in a one-element list, so both routes return the same
                // shape.
                productInstancesIds = ConstantList.Create(boundInstanceId.Value);
                return true;
            }
            
            // Neither route matched, so the caller counts this item as unsupported.
            return false;
        }
    }
}

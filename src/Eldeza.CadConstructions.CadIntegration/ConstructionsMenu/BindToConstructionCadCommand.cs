/*
 * Binds selected product instances to a construction that the user picks. InvokeAsync gets a
 * selection, turns it into product instance ids and hands them to BindAsync. BindAsync asks the
 * repository for the construction tree and the state of each object, builds a view model and shows
 * a modal window to pick a construction. It then sends a bind command for the objects that the
 * view model picks out. Failures along the way end with a warning message box and no change, while
 * a cancelled selection or dialog just returns.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Constructions.ClientCommands;
using Eldeza.Constructions.ClientCommands.BindToConstruction;
using Eldeza.Constructions.Commands;
using Eldeza.EventBroker;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.ClientCommands.Resources;
using Prisarix.Common.Guard;
using System.Windows;
using Eldeza.Core.Wpf;

namespace Eldeza.CadConstructions.CadIntegration.ConstructionsMenu
{
    /// <summary>
    /// Registered under the same command name that the context menu's bind item uses; CanExecute
    /// passes straight through to the shared validator.
    /// </summary>
    [ProjectDocumentCadCommand(
        "ELDEZA_COMMON",
        "ELDEZA_BIND_TO_CONSTRUCTION",
        typeof(BindToConstructionCommandDescriptionProvider),
        ModalCadCommandType.CommandWindowCallback)]
    internal sealed class BindToConstructionCadCommand : IProjectDocumentCommand
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IModalWindowService _modalWindowService;
        private readonly IConcurrentEventPublisher _eventPublisher;
        private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

        public BindToConstructionCadCommand(
            IConcurrentRepositoryCommandsClient commandsClient,
            IModalWindowService modalWindowService,
            IConcurrentEventPublisher eventPublisher,
            IConcurrentModelProjectDocumentCommandExecutionValidator validator)
        {
            ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
            ThrowIf.Argument.IsNull(validator, nameof(validator));

            _commandsClient = commandsClient;
            _modalWindowService = modalWindowService;
            _eventPublisher = eventPublisher;
            _validator = validator;
        }

        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
            => _validator.CanExecute(canExecuteParameters, out errorString);

        public async CadTask InvokeAsync(
            CadCommandEnvironmentProvider provider,
            ProjectDocumentCommandParameters parameters)
        {
            ThrowIf.Argument.IsNull(provider, nameof(provider));
            ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            // When nothing is selected yet, this prompts the user to pick entities at any nesting
            // level; a cancelled or failed pick ends the command with no message.
            if (!parameters.Document.SelectionSetManager.TrySelectAnyLevelEntitiesIfNotSelected(
                    Strings.SelectObjectsPrompt,
                    out SelectionSet selectionSet))
                return;

            CadEnvironment cadEnvironment = provider.CadEnvironment;
            // The collected id set may be empty when the picked entities are not product
            // instances; BindAsync reports that case.
            ConstantSet<ProductInstanceId> selectedObjectIds = SelectedProductInstanceIds.Collect(
                cadEnvironment.OpenCadObjectService,
                selectionSet);

            await BindAsync(parameters.ProductId, selectedObjectIds);
        }

        /// <summary>
        /// Internal so that a caller that already holds ids can skip the CAD selection step. The
        /// set must be initialized, and an empty set shows a warning without any repository call.
        /// </summary>
        internal async CadTask BindAsync(ModelId productId, ConstantSet<ProductInstanceId> selectedObjectIds)
        {
            ThrowIf.Argument.IsStructNotInitialized(selectedObjectIds.IsValid, nameof(selectedObjectIds));

            if (selectedObjectIds.IsEmpty)
            {
                ShowMessage(Strings.NoProductInstancesSelected);
                return;
            }

            // A null view model means CreateViewModelAsync has already shown the reason, so this
            // just returns.
            BindToConstructionViewModel? viewModel = await CreateViewModelAsync(productId, selectedObjectIds);
            if (viewModel is null)
                return;

            if (!TryChooseConstruction(viewModel, out SelectableConstructionNode? selectedConstruction))
                return;

            // For the chosen construction, the view model decides which of the selected objects
            // actually need to change, so the command may cover only part of the selection.
            ConstantSet<ProductInstanceId> objectIdsToChange = viewModel.SelectObjectIdsToChange(selectedConstruction);
            await ExecuteChangeAsync(objectIdsToChange, selectedConstruction.Id);
        }

        private async CadTask<BindToConstructionViewModel?> CreateViewModelAsync(
            ModelId productId,
            ConstantSet<ProductInstanceId> selectedObjectIds)
        {
            // ContinueOnCadThread resumes on the CAD thread, so the message boxes and the window
            // below run there.
            ICommandResult<IFallibleCommandOutput<ConstructionTreeAndObjectStates>> result =
                await _commandsClient
                    .ExecuteCommandAsync(new SelectConstructionTreeAndObjectStatesCommand(
                        productId,
                        selectedObjectIds))
                    .ContinueOnCadThread();

            if (!result.TryGetFallibleCommandOutput(out IReadOnlyList<string>? problems, out ConstructionTreeAndObjectStates? treeAndStates))
            {
                // An empty problem list falls back to a generic text. Otherwise each problem gets
                // its own line, so two problems give a two-line message.
                string message = problems.Count == 0 ? Strings.CannotReadConstructionTree : string.Join(Environment.NewLine, problems);
                ShowMessage(message);
                return null;
            }

            if (!treeAndStates.TryGetTree(out ConstructionTreeNodeInfo? tree, out ConstantList<ObjectConstructionState> objectStates))
            {
                // A response without a tree must carry the reason for its absence; if it carries
                // neither, this throws instead of showing a blank message.
                ThrowIf.Invariant.Failed(
                    treeAndStates.TryGetTreeAbsence(out ConstructionTreeAbsence absence),
                    "The response without a construction tree holds the reason of its absence");
                ShowMessage(ConstructionTreeAbsenceTexts.Describe(absence));
                return null;
            }

            var viewModel = new BindToConstructionViewModel(tree, objectStates);
            // When no selected object is suitable, the message is built from the per-object
            // states, so the user sees why each one was left out.
            if (!viewModel.HasSuitableObjects)
            {
                string message = UnsuitableObjectsMessage.Build(objectStates);
                ShowMessage(message);
                return null;
            }

            return viewModel;
        }

        /// <summary>
        /// Returns true only when the dialog result is true; a false or null result leaves
        /// selectedConstruction null.
        /// </summary>
        private bool TryChooseConstruction(
            BindToConstructionViewModel viewModel,
            [NotNullWhen(true)] out SelectableConstructionNode? selectedConstruction)
        {
            selectedConstruction = null;

            var window = new BindToConstructionWindow(viewModel);
            if (_modalWindowService.ShowDialogOnOwner(window, null) != true)
                return false;

            selectedConstruction = viewModel.SelectedConstruction;
            // A confirmed dialog must leave a construction selected; a null here throws instead of
            // binding to nothing.
            ThrowIf.Variable.IsNull(selectedConstruction);
            return true;
        }

        private async CadTask ExecuteChangeAsync(
            ConstantSet<ProductInstanceId> objectIdsToChange,
            ProductInstanceId constructionId)
        {
            // An empty set sends no command and shows no message.
            if (objectIdsToChange.IsEmpty)
                return;

            var command = new BindObjectsToConstructionCommand(objectIdsToChange, constructionId);
            ICommandResult<IFallibleCommandOutput<EmptyOutput>> result =
                await _commandsClient
                    .ExecuteCommandAsync(command)
                    .ContinueOnCadThread();

            // The shared reporter gets the result along with the window service and the event
            // publisher, and it either shows a failure or passes warnings on.
            CommandFailureReporting.ShowFailureOrNotifyWarnings(result, _modalWindowService, _eventPublisher);
        }

        /// <summary>
        /// Every message from this command is an OK-only warning box under the bind window title,
        /// with no owner window.
        /// </summary>
        private void ShowMessage(string text)
        {
            _modalWindowService.ShowMessageBox(
                text,
                Strings.BindToConstructionWindowTitle,
                MessageBoxButton.OK,
                MessageBoxImage.Warning,
                MessageBoxResult.None,
                owner: null);
        }
    }
}

/*
 * Runs the create-calculation-volume CAD command. CanExecute is decided entirely by the injected
 * validator. InvokeAsync shows the dialog over the shared view model, then asks the user to select
 * one connection point in the document for each tooltip of the chosen entry, then collects that
 * entry's own creation parameters. It sends everything as a single
 * CreateVentilationEquipmentCommand through the repository commands client. A false dialog result,
 * no selection, or a failed step at any stage ends the command quietly, and nothing is sent.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadViewDocuments;
using Eldeza.CadVentilation.Commands.CalculationVolumes.CalculatedVolumeViewModels;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Core.Wpf;
using Eldeza.Ventilation.Commands;
using Prisarix.CadInterop.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Guard;

namespace Eldeza.CadVentilation.Commands.CalculationVolumes
{
    [ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_CREATE_CALCULATION_VOLUME",
        typeof(CreateCalculationVolumeCadCommandDescriptionProvider), ModalCadCommandType.None)]
    public sealed class CreateCalculationVolumeCadCommand : IProjectDocumentCommand
    {
        public CreateCalculationVolumeCadCommand(IConcurrentCreateCalculationVolumeViewModel viewModel,
            IModalWindowService modalWindowService,
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentModelProjectDocumentCommandExecutionValidator validator)
        {
            ThrowIf.Argument.IsNull(validator);
            ThrowIf.Argument.IsNull(commandsClient);
            ThrowIf.Argument.IsNull(modalWindowService);
            ThrowIf.Argument.IsNull(viewModel);

            _viewModel = viewModel;
            _modalWindowService = modalWindowService;
            _commandsClient = commandsClient;
            _validator = validator;
        }

        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters, out string? errorString)
        {
            return _validator.CanExecute(parameters, out errorString);
        }

        public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
        {
            ThrowIf.Argument.IsNull(provider);
            ThrowIf.Argument.IsNull(parameters);

            // A new window is built on every invocation, but it binds to the same scoped view
            // model, so an earlier selection is still there.
            var window = new CreateCalculationVolumeWindow(_viewModel);

            var result = _modalWindowService.ShowDialogOnOwner(window);

            if (result == false || _viewModel.SelectedViewModel == null)
            {
                return;
            }

            // Connection points are picked before the creation parameters, so the user answers the
            // selection prompts first.
            if (!TryGetEquipmentConnectionPoints(provider.CadEnvironment, parameters,
                out var connectionPoints))
            {
                return;
            }

            if (!_viewModel.SelectedViewModel.TryGetCreationParameters(provider.CadEnvironment.InputManager,
                out var equipmentCreationParameters))
            {
                return;
            }

            // Execution resumes on the CAD thread before the returned output is handed to the
            // input manager.
            var commandResult = await _commandsClient.ExecuteCommandAsync(
                new CreateVentilationEquipmentCommand(parameters.ProductId, connectionPoints,
                    _viewModel.SelectedViewModel.EquipmentType, equipmentCreationParameters)).ContinueOnCadThread();

            commandResult.HandleCommandOutput(provider.CadEnvironment.InputManager);
        }

        /// <summary>
        /// Walks the selected entry's tooltips in order and prompts once per tooltip for a
        /// top-level instance whose drawable family is a space connection point. The resulting ids
        /// keep the tooltip order. Example: with three tooltips, if the user completes the first
        /// pick and cancels the second, the method returns false and no command is built. Its
        /// caller must ensure a selection exists.
        /// </summary>
        private bool TryGetEquipmentConnectionPoints(CadPlatform.CadEnvironment environment,
            ProjectDocumentCommandParameters parameters,
            out ConstantList<ProductInstanceId> connections)
        {
            ThrowIf.Field.IsNull(_viewModel.SelectedViewModel);

            connections = default;

            var connectionPoints = _viewModel.SelectedViewModel.ConnectionPointsTooltips;

            // The capacity equals the tooltip count, because a successful run adds exactly one id
            // per tooltip.
            var builder = ConstantList.CreateBuilder<ProductInstanceId>(connectionPoints.Count);

            foreach (var connectionPoint in connectionPoints)
            {
                if (!parameters.Document.TrySelectTopLevelInstanceEntityWithInnerSingleDrawableFamily<ISpaceConnectionPoint>(
                    environment.OpenCadObjectService, connectionPoint,
                    out IDataCacheEntry<IProductInstanceData> connection))
                {
                    return false;
                }

                builder.Add(new ProductInstanceId(connection.Id));
            }

            // Only reached when every pick succeeded; on any earlier return, connections stays
            // default.
            connections = builder.MoveToConstant();

            return true;
        }

        /// <summary>
        /// The same instance is bound to the dialog, so SelectedViewModel reflects the user's
        /// choice once the dialog closes.
        /// </summary>
        private readonly IConcurrentCreateCalculationVolumeViewModel _viewModel;

        private readonly IModalWindowService _modalWindowService;
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;
    }
}

/*
 * Runs a CAD command that maps one selected product instance onto a host construction. InvokeAsync
 * prompts for a selection only when nothing is selected, turns that selection into product
 * instance ids with SelectedProductInstanceIds.Collect, and hands them to MapAsync, which accepts
 * exactly one id. CreateModelAsync runs an analysis command through the repository client, and
 * returns null after showing a warning box if the analysis fails, reports a missing tree or offers
 * no candidates. The mapping command runs only if the dialog built on that model is confirmed, and
 * its result is passed to CommandFailureReporting.
 */
using Eldeza.Constructions.ClientCommands.MapToConstruction;
using Eldeza.Constructions.ClientCommands;
using Eldeza.Constructions.Commands;
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadViewDocuments;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using System;
using System.Linq;
using System.Windows;
using Resources = Eldeza.Constructions.ClientCommands.Resources;

namespace Eldeza.CadConstructions.CadIntegration.ConstructionsMenu;

/// <summary>
/// The attribute holds the command's group and name strings, the type that supplies its
/// description, and a modal kind that asks for a redraw once the command finishes.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_MAP_TO_CONSTRUCTION", typeof(MapToConstructionCommandDescriptionProvider), ModalCadCommandType.ModalWithRedrawAfterCommandFinish)]
internal sealed class MapToConstructionCadCommand : IProjectDocumentCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

    public MapToConstructionCadCommand(IConcurrentRepositoryCommandsClient commandsClient, IModalWindowService modalWindowService, IConcurrentEventPublisher eventPublisher,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        // All four services are required, and the checks run before any field is assigned.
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
    {
        // Availability and the error text both come from the injected validator.
        return _validator.CanExecute(canExecuteParameters, out errorString);
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        ThrowIf.Argument.IsNull(provider, nameof(provider));
        ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        // If no selection is obtained, the command ends without showing any message.
        if (!parameters.Document.SelectionSetManager.TrySelectAnyLevelEntitiesIfNotSelected(Resources.Strings.SelectInstanceWithTreePrompt, out var selectionSet))
            return;

        var cadEnvironment = provider.CadEnvironment;
        var selectedObjectIds = SelectedProductInstanceIds.Collect(cadEnvironment.OpenCadObjectService, selectionSet);
        await MapAsync(selectedObjectIds);
    }

    internal async CadTask MapAsync(ConstantSet<ProductInstanceId> selectedObjectIds)
    {
        // MapAsync can also be called directly with a set, so a default ConstantSet (IsValid
        // false) is rejected before Count is read.
        ThrowIf.Argument.IsStructNotInitialized(selectedObjectIds.IsValid, nameof(selectedObjectIds));

        // Zero ids and several ids get the same warning. For example, two selected instances show
        // SelectSingleInstanceWithTree, and no repository command runs.
        if (selectedObjectIds.Count != 1)
        {
            ShowMessage(Resources.Strings.SelectSingleInstanceWithTree);
            return;
        }

        var instanceToMapId = selectedObjectIds.Single();
        // A null model means CreateModelAsync has already shown the reason.
        var model = await CreateModelAsync(instanceToMapId);
        if (model is null)
            return;

        var viewModel = new MapToConstructionViewModel(model);
        var dialogResult = _modalWindowService.ShowDialogOnOwner(new MapToConstructionWindow(viewModel));
        // The dialog result is a nullable bool. Both false and null (window closed) end the
        // command with no changes.
        if (dialogResult != true)
            return;

        // The mapping is built only after confirmation, from the same model that the dialog's view
        // model wraps.
        var command = new MapToHostConstructionCommand(model.BuildMapping());
        var executeResult = await _commandsClient.ExecuteCommandAsync(command).ContinueOnCadThread();
        CommandFailureReporting.ShowFailureOrNotifyWarnings(executeResult, _modalWindowService, _eventPublisher);
    }

    private async CadTask<MapToConstructionModel?> CreateModelAsync(ProductInstanceId instanceToMapId)
    {
        var executeResult = await _commandsClient
            .ExecuteCommandAsync(new AnalyzeConstructionMappingCommand(instanceToMapId))
            .ContinueOnCadThread();

        // When the analysis fails, its messages are joined one per line. An empty message list
        // falls back to the generic CannotSelectConstructions text, so the user always sees a
        // non-empty warning.
        if (!executeResult.TryGetFallibleCommandOutput(out var errorMessages, out var analysis))
        {
            var text = errorMessages.Count == 0 ? Resources.Strings.CannotSelectConstructions : string.Join(Environment.NewLine, errorMessages);
            ShowMessage(text);
            return null;
        }

        // The tree-absence check comes before the candidate count, so a missing tree is reported
        // with its own text and not as "no construction".
        if (analysis.TryGetTreeAbsence(out var absence))
        {
            ShowMessage(ConstructionTreeAbsenceTexts.Describe(absence));
            return null;
        }

        if (analysis.MappingCandidates.Count == 0)
        {
            ShowMessage(Resources.Strings.NoConstructionForMapping);
            return null;
        }

        return new MapToConstructionModel(instanceToMapId, analysis);
    }

    private void ShowMessage(string text)
    {
        // Every warning from this command uses the same window title, an OK button and a warning
        // icon.
        _modalWindowService.ShowMessageBox(text, Resources.Strings.MapToConstructionWindowTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
    }
}

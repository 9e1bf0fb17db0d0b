/*
 * Runs a CAD command that unbinds the selected product instances from their construction. It takes
 * the same selection path as the mapping command, but accepts any non-empty number of ids and
 * shows no dialog. All ids go to the repository in one UnbindObjectsFromConstructionCommand, and
 * the outcome is reported through CommandFailureReporting.
 */
using Eldeza.Constructions.ClientCommands.MapToConstruction;
using Eldeza.Constructions.ClientCommands;
using Eldeza.Constructions.Commands;
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadViewDocuments;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using System.Windows;
using Resources = Eldeza.Constructions.ClientCommands.Resources;

namespace Eldeza.CadConstructions.CadIntegration.ConstructionsMenu;

/// <summary>
/// The same group string as the mapping command, but its own command name. Its description comes
/// from UnbindFromConstructionCommandDescriptionProvider.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_UNBIND_FROM_CONSTRUCTION", typeof(UnbindFromConstructionCommandDescriptionProvider), ModalCadCommandType.ModalWithRedrawAfterCommandFinish)]
internal sealed class UnbindFromConstructionCadCommand : IProjectDocumentCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IModalWindowService _modalWindowService;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;

    public UnbindFromConstructionCadCommand(IConcurrentRepositoryCommandsClient commandsClient, IModalWindowService modalWindowService, IConcurrentEventPublisher eventPublisher,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator)
    {
        // Each service is required, and a null one throws before any field is assigned.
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
        // Whether the command can run is decided wholly by the injected validator.
        return _validator.CanExecute(canExecuteParameters, out errorString);
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        ThrowIf.Argument.IsNull(provider, nameof(provider));
        ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        // The prompt asks for objects in general, not for one instance. A failed or cancelled
        // selection ends the command silently.
        if (!parameters.Document.SelectionSetManager.TrySelectAnyLevelEntitiesIfNotSelected(Resources.Strings.SelectObjectsPrompt, out var selectionSet))
            return;

        var cadEnvironment = provider.CadEnvironment;
        // Selected items that are not product instances are dropped here, so the set may be empty
        // even when something was selected.
        var selectedObjectIds = SelectedProductInstanceIds.Collect(cadEnvironment.OpenCadObjectService, selectionSet);
        await UnbindAsync(selectedObjectIds);
    }

    internal async CadTask UnbindAsync(ConstantSet<ProductInstanceId> selectedObjectIds)
    {
        // UnbindAsync can be called directly with ids, so a default ConstantSet is rejected before
        // IsEmpty is read.
        ThrowIf.Argument.IsStructNotInitialized(selectedObjectIds.IsValid, nameof(selectedObjectIds));

        if (selectedObjectIds.IsEmpty)
        {
            // This warning uses the menu item text as its title, the same string the description
            // provider returns.
            _modalWindowService.ShowMessageBox(Resources.Strings.NoProductInstancesSelected, Resources.Strings.UnbindFromConstructionMenuItem, MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }

        // One command carries the whole set. For example, three selected instances make one
        // repository call, not three.
        var executeResult = await _commandsClient.ExecuteCommandAsync(new UnbindObjectsFromConstructionCommand(selectedObjectIds)).ContinueOnCadThread();
        // Failures or warnings in the result are shown or published through the shared reporting
        // helper, the same one the mapping command uses.
        CommandFailureReporting.ShowFailureOrNotifyWarnings(executeResult, _modalWindowService, _eventPublisher);
    }
}

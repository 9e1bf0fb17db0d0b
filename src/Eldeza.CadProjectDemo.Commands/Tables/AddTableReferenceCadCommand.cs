/*
 * Places a reference to a table view in the current project document. It takes the parameters for
 * this command from the menu-command parameter manager and gets the view's table profile product
 * id from them. It checks that this id is among the products with table view profile options and
 * among the products that have template data. It then builds placement commands bound to a child
 * lifetime and the source view, lets the placement jig produce a repository command, and executes
 * it. Each failed check publishes an error notification and returns, so nothing is placed.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.Container;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using System.Linq;

namespace Eldeza.CadProjectDemo.Commands.Tables;

/// <summary>
/// Добавляет в документ ссылку на таблицу выбранного вида.
/// Шаблон таблицы должен быть предварительно захвачен.
/// </summary>
[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_ADD_TABLE_REFERENCE", typeof(AddTableReferenceCommandDescriptionProvider), ModalCadCommandType.Transparent)]
internal sealed class AddTableReferenceCadCommand : IProjectDocumentCommand
{
    private readonly IAsyncLifetime _lifetime;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentMenuCommandParametersManager _parametersManager;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator _validator;
    private readonly IConcurrentTablePlacementJig _placementJig;
    /// <summary>
    /// Creates the placement commands for one invocation from a lifetime and the source view id
    /// (see InvokeAsync).
    /// </summary>
    private readonly IFactory<ViewId, ITableReferencePlacementCommands> _placementCommandsFactory;

    /// <summary>
    /// Конструктор.
    /// </summary>
    public AddTableReferenceCadCommand(
        IAsyncLifetime lifetime,
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentClientRepository clientRepository,
        IConcurrentMenuCommandParametersManager parametersManager,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator validator,
        IConcurrentTablePlacementJig placementJig,
        IFactory<ViewId, ITableReferencePlacementCommands> placementCommandsFactory)
    {
        Guard.ThrowIf.Argument.IsNull(placementCommandsFactory, nameof(placementCommandsFactory));
        Guard.ThrowIf.Argument.IsNull(placementJig, nameof(placementJig));
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(parametersManager, nameof(parametersManager));
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

        _lifetime = lifetime;
        _commandsClient = commandsClient;
        _clientRepository = clientRepository;
        _parametersManager = parametersManager;
        _eventPublisher = eventPublisher;
        _validator = validator;
        _placementJig = placementJig;
        _placementCommandsFactory = placementCommandsFactory;
    }

    /// <summary>
    /// Availability is decided entirely by the validator, and its error text is passed back
    /// unchanged.
    /// </summary>
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
    {
        return _validator.CanExecute(canExecuteParameters, out errorString);
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));

        // Parameters of this record type are expected to have been supplied before the command
        // starts; without them the command reports the missing source view and stops.
        if (!_parametersManager.TryPopParameters(out AddTableReferenceCadCommandParameters data))
        {
            _eventPublisher.PublishNotification(Strings.NoSourceViewSelected, NotificationLevel.Error);
            return;
        }

        // This product id is the key for both checks below and must match the id the template was
        // captured under.
        var profileId = data.SourceViewData.TableViewProfile.ProfileProductId;
        var allTableViews = _clientRepository.GetProductsWithTableViewProfileOptionData().Products;

        // All returns true for an empty list, so when no products have profile options, the
        // profile counts as not found.
        if (allTableViews.All(profile => new ProductId(profile.Id) != profileId))
        {
            _eventPublisher.PublishNotification(Strings.TableViewProfileNotFound, NotificationLevel.Error);
            return;
        }

        // The profile exists but may still lack a captured template, so it is checked separately
        // before any placement work starts.
        var products = _clientRepository.GetProductsWithTableTemplateData().ProductIds;

        if (!products.Contains(profileId))
        {
            _eventPublisher.PublishNotification(Strings.CaptureTableTemplateBeforePlacing, NotificationLevel.Error);
            return;
        }

        // The child lifetime is disposed when the method exits, including after the awaited
        // execution, so the placement commands bound to it live only for this invocation.
        var jigLifetime = _lifetime.CreateAsyncLifetime();
        await using var jigLifetimeDisposal = jigLifetime.ConfigureAwait(false);
        var placementCommands = _placementCommandsFactory.Create(jigLifetime, data.SourceViewId);

        // If the jig yields no command, the method returns without a notification.
        if (!_placementJig.TryAcquire(provider.CadEnvironment, parameters, placementCommands, out var placementCommand))
        {
            return;
        }

        // The continuation resumes on the CAD thread before the result is handled and any
        // notification is published.
        var executeResult = await _commandsClient.ExecuteCommandAsync(placementCommand).ContinueOnCadThread();
        // Only the error path matters here, so the command output is discarded and only errors are
        // published.
        executeResult.TryGetAndHandleCommandOutput(HandleAddTableReferenceError, out _);

        void HandleAddTableReferenceError(string error)
        {
            _eventPublisher.PublishNotification(error, NotificationLevel.Error);
        }
    }
}

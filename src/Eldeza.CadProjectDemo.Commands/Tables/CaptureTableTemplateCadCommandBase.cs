/*
 * Provides the shared flow of the ordinary and stamp template-capture commands. InvokeAsync takes
 * the capture parameters from the menu-command parameter manager and reads the table view profile
 * from them. It asks the profile's template provider for a template and gets the storing command
 * from the derived class. It then executes that command through the repository client and
 * publishes any error as a notification. Derived classes choose only which repository command
 * stores the template.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.Data;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.CadProjectDemo.Commands.Tables;

/// <summary>
/// Обычный/штамповый шаблон таблицы.
/// </summary>
[PropertyAccess]
[IgnoreAmbiguousMethod]
internal abstract class CaptureTableTemplateCadCommandBase : ProjectCadCommandBase
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentMenuCommandParametersManager _parametersManager;
    private readonly IConcurrentEventPublisher _eventPublisher;

    /// <inheritdoc/>
    public CaptureTableTemplateCadCommandBase(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentMenuCommandParametersManager parametersManager,
        IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(parametersManager, nameof(parametersManager));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

        _commandsClient = commandsClient;
        _parametersManager = parametersManager;
        _eventPublisher = eventPublisher;
    }

    async CadTask InvokeAsync()
    {
        // Without capture parameters, no template is created and only an error notification is
        // published.
        if (!_parametersManager.TryPopParameters(out CaptureTableTemplateCadCommandParameters data))
        {
            _eventPublisher.PublishNotification(Strings.TemplateProductIdNotFound, NotificationLevel.Error);
            return;
        }

        var profile = data.TableViewData.TableViewProfile;

        // The template is built fresh from the profile's provider on each invocation.
        var template = profile.TableTemplateProvider.CreateTemplate();

        // The template is keyed by ProfileProductId, the same id the add-reference command looks
        // for among products with template data before placing a table.
        var setCommand = CreateSetTemplateCommand(profile.ProfileProductId, template);

        var executeResult = await _commandsClient.ExecuteCommandAsync(setCommand).ContinueOnCadThread();
        // Success produces an empty output, so only the error path needs handling.
        executeResult.TryGetAndHandleCommandOutput(HandleSaveTemplateError, out _);

        void HandleSaveTemplateError(string error)
        {
            _eventPublisher.PublishNotification(error, NotificationLevel.Error);
        }
    }

    /// <summary>
    /// Implementations return the repository command that stores the template for the given
    /// product.
    /// </summary>
    protected abstract IFallibleRepositoryCommand<EmptyOutput> CreateSetTemplateCommand(ProductId productId, TableTemplate template);
}

/*
 * Shows in the project manager the product of one selected instance. InvokeAsync makes sure a
 * single entity at any nesting level is selected, prompting if needed. It resolves that entity to
 * a product instance id and asks the navigator to show its product. A selection that does not
 * succeed ends without a message. An object that is not a product instance, or a product the
 * navigator fails to show, each publish an error notification.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Eldeza.ProductViewsNavigation;
using Prisarix.CadInterop.Commands;

namespace Eldeza.CadProjectDemo.Commands;

[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_SHOW_COMPONENT_IN_PROJECT_MANAGER", typeof(ShowProductCommandDescriptionProvider), ModalCadCommandType.NonModal)]
internal sealed class ShowProductCadCommand : IProjectDocumentCommand {
    private readonly IConcurrentProductInProjectManagerNavigator _productNavigator;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ShowProductCadCommand(IConcurrentProductInProjectManagerNavigator productNavigator, IConcurrentEventPublisher eventPublisher) {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(productNavigator);
        _productNavigator = productNavigator;
        _eventPublisher = eventPublisher;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString) {
        errorString = string.Empty;
        return true;
    }

    public CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters) {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);
        // Selecting at any level lets a nested entity be picked, not only a top-level one.
        if (!parameters.Document.SelectionSetManager.TrySelectOneAnyLevelEntityIfNotSelected(Strings.SelectEntity, out Prisarix.CadInterop.Objects.Primitives.SelectionItem selectionItem)) {
            return CadTask.CompletedTask;
        }

        if (!SelectionUtils.TryGetSingleAnyLevelProductInstanceId(provider.CadEnvironment.OpenCadObjectService, selectionItem, out var productInstanceId)) {
            _eventPublisher.PublishNotification(Strings.ProductInstanceMustBeSelected, NotificationLevel.Error);
            return CadTask.CompletedTask;
        }

        // A false result is reported as an error, and the command still completes normally.
        if (!_productNavigator.TryShowProductForInstance(productInstanceId)) {
            _eventPublisher.PublishNotification(Strings.FailedToShowProduct, NotificationLevel.Error);
        }

        return CadTask.CompletedTask;
    }
}

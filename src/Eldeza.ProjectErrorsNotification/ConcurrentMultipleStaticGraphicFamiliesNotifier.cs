/*
 * Shows an error message for each product that the repository reports as having more than one
 * static graphic family, and uses that report's dictionary as it is. Each message carries a
 * resolve action that asks, through the event publisher, for the product to be selected in the
 * project tree.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.Scaffolding;

namespace Eldeza.ProjectErrorsNotification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentMultipleStaticGraphicFamiliesNotifier :
    ConcurrentIncorrectProductsNotifier<RepositoryObjectId, ProductWithMultipleStaticGraphicFamilies,
        IProductsWithMultipleStaticGraphicFamiliesData>
{
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConcurrentMultipleStaticGraphicFamiliesNotifier(IConcurrentNotificationLog notificationLog,
        IConcurrentClientRepository clientRepository, IConcurrentEventPublisher eventPublisher)
        : base(clientRepository, notificationLog)
    {
        _eventPublisher = eventPublisher;
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
    }

    protected override IReadOnlyDictionary<RepositoryObjectId, ProductWithMultipleStaticGraphicFamilies>
        GetIncorrectProducts(IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

        // IsDataEqual is not overridden, so a message is rebuilt only when the product data's
        // Equals reports a difference.
        return clientRepository.GetProductsWithMultipleStaticGraphicFamilies().IncorrectProducts;
    }

    protected override string GetMessage(ProductWithMultipleStaticGraphicFamilies incorrectProductData)
    {
        Guard.ThrowIf.Argument.IsNull(incorrectProductData, nameof(incorrectProductData));

        return Resources.Strings.MoreThanOneStaticGraphicFamilyFound(incorrectProductData.Name);
    }

    protected override NotificationMessageResolveAction CreateAction(
        ProductWithMultipleStaticGraphicFamilies incorrectProductData)
    {
        Guard.ThrowIf.Argument.IsNull(incorrectProductData, nameof(incorrectProductData));

        // The publisher is read inside the lambda, when the action runs. The base constructor
        // calls this method before _eventPublisher is assigned, so reading the field here directly
        // would see null.
        return new NotificationMessageResolveAction(
            () =>
            {
                var eventArgs = new ProductSelectionInTreeRequestedEventArgs(incorrectProductData.ProductId);
                // typeof(object) is passed as the sender type; the event carries only the product
                // id that was captured when the message was built.
                _eventPublisher.Publish(typeof(object), eventArgs);
            }, Resources.Strings.SelectProductInProjectTree, Resources.Images.Show);
    }
}

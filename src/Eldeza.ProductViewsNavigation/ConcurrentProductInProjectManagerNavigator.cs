using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ProductViewsNavigation;

/// <summary>
/// Finds the product an instance is made of in the project's repository and asks the project
/// explorer to select it in its tree.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInProjectManagerNavigator : IConcurrentProductInProjectManagerNavigator
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConcurrentProductInProjectManagerNavigator(IConcurrentRepository repository, IConcurrentEventPublisher eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _repository = repository;
        _eventPublisher = eventPublisher;
    }

    public bool CanShowProductForInstance(ProductInstanceId productInstanceId)
    {
        return TryGetProductId(productInstanceId, out _);
    }

    /// <summary>
    /// The explorer's model selects the product on the UI thread once it gets the request.
    /// </summary>
    public bool TryShowProductForInstance(ProductInstanceId productInstanceId)
    {
        if (!TryGetProductId(productInstanceId, out var productId))
        {
            return false;
        }

        _eventPublisher.Publish(typeof(object), new ProductSelectionInTreeRequestedEventArgs(productId.Value));
        return true;
    }

    private bool TryGetProductId(ProductInstanceId productInstanceId, [NotNullWhen(true)] out ProductId? productId)
    {
        using var readConnection = _repository.ReadConnection();
        productId = readConnection.TryGetProductInstance(productInstanceId, out var productInstance) ? productInstance.Product.Id : null;
        return productId.HasValue;
    }
}

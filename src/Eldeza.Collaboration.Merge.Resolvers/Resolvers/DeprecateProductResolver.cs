/*
 * Resolves a conflict by deprecating a product. The product named by the resolution data is loaded
 * from the repository, then handed with that same repository access to the injected deprecator's
 * DeprecateWithInstances.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class DeprecateProductResolver : IMergeConflictResolver<DeprecateProductResolutionData>
{
    /// <summary>
    /// The deprecator is the only state. It is set once here and used by every Resolve call on this
    /// instance.
    /// </summary>
    public DeprecateProductResolver(IConcurrentProductDeprecator productDeprecator)
    {
        Guard.ThrowIf.Argument.IsNull(productDeprecator);

        _productDeprecator = productDeprecator;
    }

    #region IMergeConflictResolver<DeprecateProductResolutionData> Members

    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess, DeprecateProductResolutionData resolutionData)
    {
        Guard.ThrowIf.Argument.IsNull(resolutionData);
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);

        var productId = resolutionData.ProductId;
        // The product is loaded with ObjectAccessStrategy.Available, the same strategy the cycle
        // resolver uses.
        var product =
            repositoryAccess
                .RepositoryAccess
                .GetProduct(
                    productId,
                    ObjectAccessStrategy.Available);

        // The deprecator also receives the repository access, so it works against the same
        // repository the product was loaded from.
        _productDeprecator.DeprecateWithInstances(product, repositoryAccess.RepositoryAccess);
    }

    #endregion

    private readonly IConcurrentProductDeprecator _productDeprecator;
}

using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Objects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.Product;

/// <summary>
/// One instance per merge session; a product is described by its id, name and data type. A
/// product named by its model id is read whether deprecated or not, since a merge shows both.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentProductDataProvider : IConcurrentProductDataProvider
{
    public IProductData GetData(IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        return new ProductData(product.Id, product.GetProductName(), product.GetDataTypeId());
    }

    public IProductData GetData(ModelId productId, IRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(productId);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        return GetData(readAccess.GetProduct(productId, ObjectAccessStrategy.Any));
    }
}

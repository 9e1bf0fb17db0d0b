/*
 * Supplies merge data for add and remove operations on a product's ProductInstances reference
 * collection. Both GetData overloads share one lookup. The referenced element id is resolved to
 * instance data and the collection owner's model id to product data, each read through the
 * repository access of the given read access. The operation is then wrapped with that pair in the
 * matching result type.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentProductInstancesCollectionOperationDataProvider : IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField
{
    private readonly IConcurrentProductInstanceDataProvider _productInstanceDataProvider;
    private readonly IConcurrentProductDataProvider _productDataProvider;

    public ConcurrentProductInstancesCollectionOperationDataProvider(IConcurrentProductInstanceDataProvider productInstanceDataProvider, IConcurrentProductDataProvider productDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
        Guard.ThrowIf.Argument.IsNull(productInstanceDataProvider, nameof(productInstanceDataProvider));
        _productInstanceDataProvider = productInstanceDataProvider;
        _productDataProvider = productDataProvider;
    }

    /// <summary>
    /// Field key this provider answers for, the ProductInstances collection, as distinct from the
    /// Views key used by the views collection provider.
    /// </summary>
    public DataReferenceCollectionFieldId FieldId => ProductDataFieldIds.ProductInstances;

    /// <summary>
    /// Throws if readAccess or operation is null, checked in that order, then packs the operation
    /// with the owning product's data and the added instance's data.
    /// </summary>
    public AddReferenceIdToCollectionOperationData GetData(AddReferenceIdToCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        var (productData, productInstanceData) = GetProductAndInstanceData(operation, readAccess);
        return new AddReferenceIdToCollectionOperationData(operation, productData, productInstanceData);
    }

    /// <summary>
    /// Same path as the add overload; only the result type built from the pair differs.
    /// </summary>
    public RemoveReferenceIdFromCollectionOperationData GetData(RemoveReferenceIdFromCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        var (productData, productInstanceData) = GetProductAndInstanceData(operation, readAccess);
        return new RemoveReferenceIdFromCollectionOperationData(operation, productData, productInstanceData);
    }

    /// <summary>
    /// Instance data is read first, from ReferencedId, and product data second, from the owner's
    /// ModelId. The tuple is returned product first, which is the order both result constructors
    /// take.
    /// </summary>
    private (IProductData, IProductInstanceData) GetProductAndInstanceData(CollectionElementOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        var view = operation.ReferencedId;
        var product = _productInstanceDataProvider.GetData(view, readAccess.RepositoryAccess);
        var productId = operation.CollectionOwnerId.ModelId;
        return (_productDataProvider.GetData(productId, readAccess.RepositoryAccess), product);
    }
}

/*
 * Supplies merge data for add and remove operations on a product's Views reference collection.
 * Both GetData overloads share one lookup. The referenced id is resolved to view data and the
 * collection owner's model id to product data, each read through the read access's repository
 * access. The operation is then wrapped with that pair in the matching result type.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Collaboration.Merge.Data.Providers.ProductView;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentViewsCollectionOperationDataProvider : IConcurrentDataProviderForOperationOnProductSpecificReferenceCollectionField
{
    private readonly IConcurrentProductViewDataProvider _viewDataProvider;
    private readonly IConcurrentProductDataProvider _productDataProvider;

    public ConcurrentViewsCollectionOperationDataProvider(IConcurrentProductViewDataProvider viewDataProvider, IConcurrentProductDataProvider productDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
        Guard.ThrowIf.Argument.IsNull(viewDataProvider, nameof(viewDataProvider));
        _viewDataProvider = viewDataProvider;
        _productDataProvider = productDataProvider;
    }

    /// <summary>
    /// Field key this provider answers for, the Views collection, as distinct from the
    /// ProductInstances key of the instances collection provider.
    /// </summary>
    public DataReferenceCollectionFieldId FieldId => ProductDataFieldIds.Views;

    /// <summary>
    /// Rejects a null readAccess first, then a null operation. The result carries the operation,
    /// the owning product's data and the added view's data.
    /// </summary>
    public AddReferenceIdToCollectionOperationData GetData(AddReferenceIdToCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        var (productData, viewData) = GetProductAndViewData(operation, readAccess);
        return new AddReferenceIdToCollectionOperationData(operation, productData, viewData);
    }

    /// <summary>
    /// Mirrors the add overload, building the removal result type from the same pair.
    /// </summary>
    public RemoveReferenceIdFromCollectionOperationData GetData(RemoveReferenceIdFromCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        var (productData, viewData) = GetProductAndViewData(operation, readAccess);
        return new RemoveReferenceIdFromCollectionOperationData(operation, productData, viewData);
    }

    /// <summary>
    /// View data is fetched before product data. The tuple is ordered product first to match both
    /// result constructors.
    /// </summary>
    private (IProductData, IProductViewData) GetProductAndViewData(CollectionElementOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        var view = operation.ReferencedId;
        var viewData = _viewDataProvider.GetData(view, readAccess.RepositoryAccess);
        var productId = operation.CollectionOwnerId.ModelId;
        return (_productDataProvider.GetData(productId, readAccess.RepositoryAccess), viewData);
    }
}

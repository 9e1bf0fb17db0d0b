/*
 * Builds the merge data for setting the Product reference field of a product instance. It loads
 * the instance named by the operation and, when the operation names a referenced product, that
 * product's data too. The two data providers are injected and kept unchanged.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance
{
    /// <summary>
    /// The lifetime is tied by the attribute to scopes matching IMergeSessionLifetimeTag.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentReferenceToProductOperationDataProvider :
        IConcurrentDataProviderForOperationOnProductInstanceSpecificReferenceField
    {
        private readonly IConcurrentProductInstanceDataProvider _productInstanceDataProvider;
        private readonly IConcurrentProductDataProvider _productDataProvider;

        public ConcurrentReferenceToProductOperationDataProvider(
            IConcurrentProductInstanceDataProvider productInstanceDataProvider,
            IConcurrentProductDataProvider productDataProvider)
        {
            // Both providers are checked at construction, so a null fails here rather than inside
            // GetData.
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productInstanceDataProvider, nameof(productInstanceDataProvider));

            _productInstanceDataProvider = productInstanceDataProvider;
            _productDataProvider = productDataProvider;
        }

        /// <summary>
        /// The field this provider serves, used to tell it apart from other product instance
        /// reference field providers.
        /// </summary>
        public DataReferenceFieldId FieldId => ProductInstanceDataFieldIds.Product;

        public SetReferenceIdOperationData GetData(SetReferenceIdOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            // The instance is loaded by operation.ObjectId before the null check, so it is loaded
            // even when no product is referenced.
            var productInstanceData = _productInstanceDataProvider.GetData(
                operation.ObjectId, readAccess.RepositoryAccess);

            // With no referenced id, the product provider is not called and the result carries
            // null product data.
            if (operation.ReferencedId is null)
            {
                return new SetReferenceIdOperationData(operation, productInstanceData, null);
            }

            // The product is found by the ModelId of the referenced id, so a reference whose
            // ModelId is M yields the product data stored under M.
            var productModelId = operation.ReferencedId.ModelId;
            var productData = _productDataProvider.GetData(productModelId, readAccess.RepositoryAccess);

            return new SetReferenceIdOperationData(operation, productInstanceData, productData);
        }
    }
}

/*
 * Supplies the merge data for two operations on product instances: creating a new instance and
 * setting one of its reference fields. At construction it asks the schema for the IProductInstance
 * data type id and reports it as its only handled type. For a new instance it loads both the
 * instance and the product it belongs to through the repository access. A reference change is
 * handed on to the list of per-field reference providers. The injected providers are kept
 * unchanged for the object's lifetime.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Product;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using System.Collections.Generic;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.ProductInstance
{
    /// <summary>
    /// The attribute ties instances to lifetime scopes matching IMergeSessionLifetimeTag, so the
    /// schema lookup in the constructor runs when such an instance is created, not on each call.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentProductInstanceOperationsDataProvider :
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>,
        IConcurrentDataProviderForOperationsOnSpecificDataType,
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetReferenceIdOperation, SetReferenceIdOperationData>
    {
        private readonly IConcurrentProductInstanceDataProvider _productInstanceDataProvider;
        private readonly IConcurrentProductDataProvider _productDataProvider;
        /// <summary>
        /// Per-field providers for product instance reference fields; SetReferenceIdOperation
        /// requests are passed to this list as a whole.
        /// </summary>
        private readonly IReadOnlyList<IConcurrentDataProviderForOperationOnProductInstanceSpecificReferenceField> _referenceOperationDataProviders;

        public ConcurrentProductInstanceOperationsDataProvider(
            IConcurrentRepositoryDataSchema dataSchema,
            IConcurrentProductInstanceDataProvider productInstanceDataProvider,
            IConcurrentProductDataProvider productDataProvider,
            IReadOnlyList<IConcurrentDataProviderForOperationOnProductInstanceSpecificReferenceField> referenceOperationDataProviders)
        {
            // All four dependencies are checked before any is used, so a null fails construction
            // with an argument error instead of failing on a later call.
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productInstanceDataProvider, nameof(productInstanceDataProvider));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(referenceOperationDataProviders, nameof(referenceOperationDataProviders));

            // The data type id is resolved once from the schema for IProductInstance and fixed as
            // the single entry of HandledDataTypes.
            var productInstanceDataTypeId = dataSchema.GetData(typeof(IProductInstance)).DataTypeId;
            HandledDataTypes = new[] { productInstanceDataTypeId };

            _productInstanceDataProvider = productInstanceDataProvider;

            _productDataProvider = productDataProvider;

            _referenceOperationDataProviders = referenceOperationDataProviders;
        }

        /// <summary>
        /// Holds exactly one id, the product instance type resolved in the constructor.
        /// </summary>
        public IReadOnlyList<DataTypeId> HandledDataTypes { get; }

        public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            // readAccess is checked before operation, so when both are null the error names
            // readAccess.
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            // The instance is loaded by the operation's RepositoryObjectId through the underlying
            // repository access.
            var productInstance = _productInstanceDataProvider.GetData(
                operation.RepositoryObjectId, readAccess.RepositoryAccess);

            // The product is looked up by the ModelId part of the instance's RepositoryObjectId;
            // for example, an instance whose id has ModelId M is paired with the product data
            // stored under M.
            var productModelId = operation.RepositoryObjectId.ModelId;
            var product = _productDataProvider.GetData(productModelId, readAccess.RepositoryAccess);

            // The result carries the operation together with the loaded product and instance data.
            return new NewInstanceOperationData(operation, product, productInstance);
        }

        public SetReferenceIdOperationData GetData(SetReferenceIdOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            // Now there is only one ConcurrentDataProviderForOperationOnProductInstanceSpecificReferenceField -
            // so it is a little bit like an overhead but it can be easily changed in the future if there will be more then one.
            return _referenceOperationDataProviders.GetData(operation, readAccess);
        }
    }
}

/*
 * Supplies merge-time data for operations on repository objects whose data type is a product view.
 * These are the creation of a new view and the adding or removing of references in a view's
 * collection fields. Creation is handled here by loading the new view and the product of the model
 * it belongs to. Collection changes are forwarded to the injected list of field-specific
 * providers, such as the Families one. The handled data types are read from the data schema once,
 * at construction, and exposed through HandledDataTypes.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Collaboration.Merge.Data.Providers.ProductView;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View
{
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentViewOperationsDataProvider :
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<
            NewInstanceOperation, NewInstanceOperationData>,

        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<
           AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData>,

        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<
            RemoveReferenceIdFromCollectionOperation, RemoveReferenceIdFromCollectionOperationData>
    {
        /// <summary>
        /// Field-specific providers for view reference collection fields. This class does not
        /// choose among them itself; it passes the whole list to a shared GetData helper over the
        /// list.
        /// </summary>
        private readonly IReadOnlyList<IConcurrentDataProviderForOperationOnViewSpecificReferenceCollectionField>
            _referenceCollectionOperationDataProviders;

        private readonly IConcurrentProductViewDataProvider _viewDataProvider;

        private readonly IConcurrentProductDataProvider _productDataProvider;

        public ConcurrentViewOperationsDataProvider(
            IConcurrentRepositoryDataSchema dataSchema,
            IReadOnlyList<IConcurrentDataProviderForOperationOnViewSpecificReferenceCollectionField> referenceCollectionOperationDataProviders,
            IConcurrentProductViewDataProvider viewDataProvider,
            IConcurrentProductDataProvider productDataProvider)
        {
            Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
            Guard.ThrowIf.Argument.IsNull(viewDataProvider, nameof(viewDataProvider));
            Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
            Guard.ThrowIf.Argument.IsNull(referenceCollectionOperationDataProviders, nameof(referenceCollectionOperationDataProviders));

            // Every schema data id registered for IProductView is copied into a list here. The
            // handled set is therefore fixed for the life of this instance.
            HandledDataTypes = dataSchema.GetDataIdsOfType(typeof(IProductView)).ToList();

            _referenceCollectionOperationDataProviders = referenceCollectionOperationDataProviders;
            _viewDataProvider = viewDataProvider;
            _productDataProvider = productDataProvider;
        }

        public IReadOnlyList<DataTypeId> HandledDataTypes { get; }

        public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            IProductViewData view = _viewDataProvider.GetData(operation.RepositoryObjectId, readAccess.RepositoryAccess);

            // The product is looked up by the model id embedded in the new view's object id, so
            // the view and the product come from the same model.
            ModelId modelId = operation.RepositoryObjectId.ModelId; 

            IProductData product = _productDataProvider.GetData(modelId, readAccess.RepositoryAccess);

            return new NewInstanceOperationData(operation, product, view);
        }

        public AddReferenceIdToCollectionOperationData GetData(AddReferenceIdToCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            // Delegates to the helper over the field-specific provider list. The add and remove
            // overloads differ only in their operation and result types.
            return _referenceCollectionOperationDataProviders.GetData(operation, readAccess);
        }

        public RemoveReferenceIdFromCollectionOperationData GetData(RemoveReferenceIdFromCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            return _referenceCollectionOperationDataProviders.GetData(operation, readAccess);
        }
    }
}

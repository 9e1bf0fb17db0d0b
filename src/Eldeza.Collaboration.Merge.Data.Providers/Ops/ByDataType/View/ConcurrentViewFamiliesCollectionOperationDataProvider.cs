/*
 * Builds the merge-time data for add and remove operations on a product view's Families reference
 * collection. Both GetData overloads check their arguments and then call one shared helper. The
 * helper loads the family named by the operation's referenced id and the view that owns the
 * collection, each through its concurrent data provider and the repository access carried by the
 * read access. The pair is then wrapped, with the original operation, in the matching
 * operation-data object.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.ProductView;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.View
{
    /// <summary>
    /// There is one instance per merge-session lifetime scope, and its only state is the two
    /// injected providers, which are never reassigned after construction.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentViewFamiliesCollectionOperationDataProvider :
        IConcurrentDataProviderForOperationOnViewSpecificReferenceCollectionField
    {
        private readonly IConcurrentFamilyDataProvider _familyDataProvider;

        private readonly IConcurrentProductViewDataProvider _viewDataProvider;

        public ConcurrentViewFamiliesCollectionOperationDataProvider(
            IConcurrentFamilyDataProvider familyDataProvider, IConcurrentProductViewDataProvider viewDataProvider)
        {
            Guard.ThrowIf.Argument.IsNull(viewDataProvider, nameof(viewDataProvider));
            Guard.ThrowIf.Argument.IsNull(familyDataProvider, nameof(familyDataProvider));

            _familyDataProvider = familyDataProvider;
            _viewDataProvider = viewDataProvider;
        }

        /// <summary>
        /// Identifies the single view field this provider serves, which is the Families reference
        /// collection of product views.
        /// </summary>
        public DataReferenceCollectionFieldId FieldId => ProductViewDataFieldIds.Families;

        public AddReferenceIdToCollectionOperationData GetData(
            AddReferenceIdToCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            (IProductViewData view, IFamilyData family) = GetViewAndFamilyData(operation, readAccess);

            return new AddReferenceIdToCollectionOperationData(operation, view, family);
        }

        public RemoveReferenceIdFromCollectionOperationData GetData(
            RemoveReferenceIdFromCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            (IProductViewData view, IFamilyData family) = GetViewAndFamilyData(operation, readAccess);

            return new RemoveReferenceIdFromCollectionOperationData(operation, view, family);
        }

        /// <summary>
        /// Both overloads use this helper because add and remove operations carry the same two ids.
        /// ReferencedId names the family being added or removed, and CollectionOwnerId names the
        /// view whose collection changes. The tuple is returned view first to match the argument
        /// order of both data constructors.
        /// </summary>
        private (IProductViewData view, IFamilyData family) GetViewAndFamilyData(
            CollectionElementOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            RepositoryObjectId referencedId = operation.ReferencedId;

            IFamilyData family = _familyDataProvider.GetData(referencedId, readAccess.RepositoryAccess);

            IProductViewData view = _viewDataProvider.GetData(operation.CollectionOwnerId, readAccess.RepositoryAccess);

            return (view, family);
        }
    }
}

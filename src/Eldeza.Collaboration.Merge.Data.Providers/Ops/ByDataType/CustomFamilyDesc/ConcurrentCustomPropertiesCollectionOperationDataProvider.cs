/*
 * Builds merge data for adding a custom property to a family description's custom-properties
 * collection, or removing one from it. Both GetData overloads check their arguments and then share
 * one helper. That helper reads two objects through the same repository access: the property
 * description named by the operation's referenced id, and the family description of the collection
 * owner's model. The pair is then wrapped in the operation-specific data object.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.PropertyDescription;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc
{
    /// <summary>
    /// Field-specific handler registered as one of the reference-collection providers. It is scoped
    /// to the merge session.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentCustomPropertiesCollectionOperationDataProvider :
        IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificReferenceCollectionField
    {
        /// <summary>
        /// Resolves a custom property description from its repository object id, which is the
        /// collection element being added or removed.
        /// </summary>
        private readonly IConcurrentCustomFamilyPropertyDescriptionDataProvider _propertyDescriptionDataProvider;
        /// <summary>
        /// Resolves the owning family description by model id.
        /// </summary>
        private readonly IConcurrentCustomFamilyDescriptionDataProvider _familyDescriptionDataProvider;
        /// <summary>
        /// Both providers are checked for null before either is stored.
        /// </summary>
        public ConcurrentCustomPropertiesCollectionOperationDataProvider(
            IConcurrentCustomFamilyPropertyDescriptionDataProvider propertyDescriptionDataProvider,
            IConcurrentCustomFamilyDescriptionDataProvider familyDescriptionDataProvider)
        {
            Guard.ThrowIf.Argument.IsNull(familyDescriptionDataProvider, nameof(familyDescriptionDataProvider));
            
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionDataProvider, nameof(propertyDescriptionDataProvider));
            _propertyDescriptionDataProvider = propertyDescriptionDataProvider;
            _familyDescriptionDataProvider = familyDescriptionDataProvider;
        }

        /// <summary>
        /// Fixed to the CustomProperties collection field. This is the only collection this class
        /// claims.
        /// </summary>
        public DataReferenceCollectionFieldId FieldId =>
            CustomFamilyDescriptionDataFieldIds.CustomProperties;

        /// <summary>
        /// Returns data carrying the operation, the owning family and the property being added, in
        /// that order.
        /// </summary>
        public AddReferenceIdToCollectionOperationData GetData(
            AddReferenceIdToCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
            (Data.Objects.ICustomFamilyDescriptionData familyData, Data.Objects.ICustomFamilyPropertyDescriptionData customPropertyData) = GetFamilyAndPropertyData(operation, readAccess);

            return new AddReferenceIdToCollectionOperationData(operation, familyData, customPropertyData);
        }

        /// <summary>
        /// Same shape as the add path, for removal from the collection.
        /// </summary>
        public RemoveReferenceIdFromCollectionOperationData GetData(RemoveReferenceIdFromCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
            (Data.Objects.ICustomFamilyDescriptionData familyData, Data.Objects.ICustomFamilyPropertyDescriptionData customPropertyData) = GetFamilyAndPropertyData(operation, readAccess);

            return new RemoveReferenceIdFromCollectionOperationData(operation, familyData, customPropertyData);
        }

        /// <summary>
        /// Takes the shared base type, so the add and remove paths use one lookup. The property is
        /// read first, so if that read fails, the family is never read.
        /// </summary>
        private (Data.Objects.ICustomFamilyDescriptionData, Data.Objects.ICustomFamilyPropertyDescriptionData) GetFamilyAndPropertyData(
            CollectionElementOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            // The referenced id is the element of the collection, meaning the custom property
            // itself, not the family.
            RepositoryObjectId customPropertyId = operation.ReferencedId;
            Data.Objects.ICustomFamilyPropertyDescriptionData customPropertyData = _propertyDescriptionDataProvider.GetData(customPropertyId, readAccess.RepositoryAccess);
            // The collection owner's model id identifies the family. For an owner in model F, the
            // family description of F is loaded.
            ModelId familyId = operation.CollectionOwnerId.ModelId;
            Data.Objects.ICustomFamilyDescriptionData familyData = _familyDescriptionDataProvider.GetData(familyId, readAccess.RepositoryAccess);
            // The tuple holds the family first, the reverse of the order the two were read.
            return (familyData, customPropertyData);
        }
    }
}

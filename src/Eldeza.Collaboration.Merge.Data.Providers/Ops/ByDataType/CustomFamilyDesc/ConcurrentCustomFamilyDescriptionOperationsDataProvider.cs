/*
 * Supplies merge-session data for the six operation kinds that touch a custom family description.
 * Model, root-object and instance creation are resolved here by reading the family description for
 * the operation's model id. Value-field and reference-collection changes are passed on to injected
 * lists of field-specific providers. The data type this provider answers for is looked up from the
 * repository schema once, when the provider is constructed.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.CustomFamilyDesc
{
    /// <summary>
    /// Combines the six per-operation provider contracts, all bound to the one custom family
    /// description data type. The container attribute ties the instance to the lifetime scope
    /// tagged with IMergeSessionLifetimeTag.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
    internal sealed class ConcurrentCustomFamilyDescriptionOperationsDataProvider : IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewModelOperation,
        NewModelOperationData>, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<
        SetRootObjectInModelOperation, SetRootObjectInModelOperationData>, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<
        NewInstanceOperation, NewInstanceOperationData>, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<
        SetValueOperation, SetValueOperationData>, IConcurrentDataProviderForSpecificOperationOnSpecificDataType<
        AddReferenceIdToCollectionOperation, AddReferenceIdToCollectionOperationData>,
        IConcurrentDataProviderForSpecificOperationOnSpecificDataType<RemoveReferenceIdFromCollectionOperation,
            RemoveReferenceIdFromCollectionOperationData>
    {
        /// <summary>
        /// Field-specific providers for SetValueOperation. The list helper in GetData chooses among
        /// them, not this class.
        /// </summary>
        private readonly IReadOnlyList<IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField> _valueOperationDataProviders;
        /// <summary>
        /// Field-specific providers for add and remove operations on reference collections, used
        /// the same way as the value-field list.
        /// </summary>
        private readonly IReadOnlyList<IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificReferenceCollectionField>
            _referenceCollectionOperationDataProviders;
        /// <summary>
        /// Reads the family description for a model id. The three creation operations use it
        /// directly.
        /// </summary>
        private readonly IConcurrentCustomFamilyDescriptionDataProvider _familyDescriptionDataProvider;

        /// <summary>
        /// Every dependency is null-checked before anything is stored. The schema is used only
        /// here, to resolve the handled data type id, and is not kept.
        /// </summary>
        public ConcurrentCustomFamilyDescriptionOperationsDataProvider(IReadOnlyList<IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificValueField> valueOperationDataProviders,
            IReadOnlyList<IConcurrentDataProviderForOperationOnCustomFamilyDescriptionSpecificReferenceCollectionField>
                referenceCollectionOperationDataProviders,
            IConcurrentCustomFamilyDescriptionDataProvider familyDescriptionDataProvider,
            IConcurrentRepositoryDataSchema dataSchema)
        {
            Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
            Guard.ThrowIf.Argument.IsNull(familyDescriptionDataProvider, nameof(familyDescriptionDataProvider));
            Guard.ThrowIf.Argument.IsNull(referenceCollectionOperationDataProviders,
                nameof(referenceCollectionOperationDataProviders));
            Guard.ThrowIf.Argument.IsNull(valueOperationDataProviders, nameof(valueOperationDataProviders));
            _valueOperationDataProviders = valueOperationDataProviders;
            _referenceCollectionOperationDataProviders = referenceCollectionOperationDataProviders;
            _familyDescriptionDataProvider = familyDescriptionDataProvider;
            // The schema maps the ICustomFamilyDescription interface to its repository data type
            // id. The mapping is read once, so a schema change later in the session would not be
            // seen.
            DataTypeId dataTypeId =
                dataSchema.GetData(typeof(ICustomFamilyDescription)).DataTypeId;
            // Always exactly one element: this provider declares a single data type.
            HandledDataTypes = new[] { dataTypeId };
        }

        public IReadOnlyList<DataTypeId> HandledDataTypes { get; }

        /// <summary>
        /// readAccess is checked before operation, and both are checked before any repository read.
        /// The family description is read for the new model's own id.
        /// </summary>
        public NewModelOperationData GetData(NewModelOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
            Data.Objects.ICustomFamilyDescriptionData customFamilyDescriptionData = _familyDescriptionDataProvider.GetData(operation.ModelId, readAccess.RepositoryAccess);

            return new NewModelOperationData(operation, customFamilyDescriptionData);
        }

        /// <summary>
        /// The family lookup uses the model id of the root object being set, not a separate id on
        /// the operation.
        /// </summary>
        public SetRootObjectInModelOperationData GetData(SetRootObjectInModelOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
            Data.Objects.ICustomFamilyDescriptionData? customFamilyDescriptionData = _familyDescriptionDataProvider.GetData(operation.RootObject.ModelId, readAccess.RepositoryAccess);

            return new SetRootObjectInModelOperationData(operation, customFamilyDescriptionData);
        }

        /// <summary>
        /// The model id is taken from the new instance's repository object id. An instance in model
        /// M is paired with the description of M.
        /// </summary>
        public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
            Data.Objects.ICustomFamilyDescriptionData customFamilyDescriptionData = _familyDescriptionDataProvider.GetData(operation.RepositoryObjectId.ModelId, readAccess.RepositoryAccess);

            return new NewInstanceOperationData(operation, customFamilyDescriptionData, customFamilyDescriptionData);
        }

        /// <summary>
        /// Delegates to the value-field providers, so the result depends on which field the
        /// operation writes.
        /// </summary>
        public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
            return _valueOperationDataProviders.GetData(operation, readAccess);
        }

        /// <summary>
        /// Delegates to the reference-collection providers, such as the custom-properties one,
        /// through the same list helper used for removal.
        /// </summary>
        public AddReferenceIdToCollectionOperationData GetData(
            AddReferenceIdToCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
            return _referenceCollectionOperationDataProviders.GetData(operation, readAccess);
        }

        /// <summary>
        /// Mirrors the add path. Removal data is built by the same field providers that handle
        /// adds.
        /// </summary>
        public RemoveReferenceIdFromCollectionOperationData GetData(RemoveReferenceIdFromCollectionOperation operation, IMergeRepositoryReadAccess readAccess)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
            return _referenceCollectionOperationDataProviders.GetData(operation, readAccess);
        }
    }
}

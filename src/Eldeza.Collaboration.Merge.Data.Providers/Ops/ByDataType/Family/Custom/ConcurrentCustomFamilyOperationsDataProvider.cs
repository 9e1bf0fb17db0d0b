/*
 * Gathers the repository data that merge needs for each kind of operation on custom-family
 * objects, with one GetData overload per operation type. The constructor resolves the
 * custom-family data type once and exposes it as the only entry of HandledDataTypes.
 * Instance-value operations build their own data from the shared instance-field provider.
 * New-instance operations read family and product data here. Value and reference writes are handed
 * on to lists of field-specific providers, such as the properties-order and family-description
 * providers, and every overload null-checks its arguments before any repository read.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.InstanceField;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom;

/// <summary>
/// The attribute ties this instance to the lifetime scope matching IMergeSessionLifetimeTag; all
/// fields are read-only after construction, so calls within that scope share them with no further
/// state.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentCustomFamilyOperationsDataProvider
    : IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>,
      IConcurrentDataProviderForOperationsOnSpecificDataType,
      IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>,
      IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetReferenceIdOperation, SetReferenceIdOperationData>,
      IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOpenedOperation, SetInstanceValueOpenedOperationData>,
      IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOperation, SetInstanceValueOperationData>,
      IConcurrentDataProviderForSpecificOperationOnSpecificDataType<ClearInstanceValueOperation, ClearInstanceValueOperationData>
{
    /// <summary>
    /// Handlers for SetValueOperation on individual fields;
    /// ConcurrentSetPropertiesOrderDataProvider implements this element type.
    /// </summary>
    private readonly IReadOnlyList<IConcurrentDataProviderForOperationOnCustomFamilySpecificValueField>
        _valueOperationDataProviders;

    /// <summary>
    /// Handlers for SetReferenceIdOperation on individual fields;
    /// ConcurrentReferenceToCustomFamilyDescriptionOperationDataProvider implements this element
    /// type.
    /// </summary>
    private readonly IReadOnlyList<IConcurrentDataProviderForOperationOnCustomFamilySpecificReferenceField>
        _referenceOperationDataProviders;

    private readonly IConcurrentFamilyDataProvider
        _familyDataProvider;

    /// <summary>
    /// Shared by the three instance-value overloads, which pass it into the operation itself.
    /// </summary>
    private readonly IConcurrentInstanceFieldDataProvider
        _instanceFieldDataProvider;

    private readonly IConcurrentProductDataProvider
        _productDataProvider;

    public ConcurrentCustomFamilyOperationsDataProvider(
        IConcurrentRepositoryDataSchema dataSchema,
        IReadOnlyList<IConcurrentDataProviderForOperationOnCustomFamilySpecificValueField> valueOperationDataProviders,
        IReadOnlyList<IConcurrentDataProviderForOperationOnCustomFamilySpecificReferenceField>
            referenceOperationDataProviders,
        IConcurrentFamilyDataProvider familyDataProvider,
        IConcurrentInstanceFieldDataProvider instanceFieldDataProvider,
        IConcurrentProductDataProvider productDataProvider)
    {
        // Every dependency is checked before the schema lookup below uses dataSchema.
        Guard.ThrowIf.Argument.IsNull(productDataProvider);
        Guard.ThrowIf.Argument.IsNull(instanceFieldDataProvider);
        Guard.ThrowIf.Argument.IsNull(familyDataProvider);
        Guard.ThrowIf.Argument.IsNull(dataSchema);
        Guard.ThrowIf.Argument.IsNull(valueOperationDataProviders);
        Guard.ThrowIf.Argument.IsNull(referenceOperationDataProviders);

        // Resolved once at construction from the ICustomFamily schema entry, so every call reports
        // the same single data type.
        var handledDataType = dataSchema.GetData(typeof(Eldeza.ModelsRepository.Families.ICustomFamily)).DataTypeId;
        HandledDataTypes = new[] { handledDataType };

        _valueOperationDataProviders = valueOperationDataProviders;
        _referenceOperationDataProviders = referenceOperationDataProviders;
        _familyDataProvider = familyDataProvider;
        _instanceFieldDataProvider = instanceFieldDataProvider;
        _productDataProvider = productDataProvider;
    }
    
    public IReadOnlyList<DataTypeId> HandledDataTypes { get; }

    /// <summary>
    /// The opened, set and clear instance-value overloads all work the same way: after the null
    /// checks the operation builds its own data object from the instance-field provider and the
    /// read access, so the per-operation logic lives in the operation type.
    /// </summary>
    public SetInstanceValueOpenedOperationData GetData(SetInstanceValueOpenedOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        return operation.GetData(_instanceFieldDataProvider, readAccess);
    }

    public SetInstanceValueOperationData GetData(SetInstanceValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        return operation.GetData(_instanceFieldDataProvider, readAccess);
    }

    public ClearInstanceValueOperationData GetData(ClearInstanceValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        return operation.GetData(_instanceFieldDataProvider, readAccess);
    }

    public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // The operation's repository object is the family itself, and its ModelId names the owning
        // product, so one id drives both lookups.
        var familyId = operation.RepositoryObjectId;

        // Both reads go through the RepositoryAccess of the merge read access.
        var familyData = _familyDataProvider.GetData(familyId, readAccess.RepositoryAccess);

        var productId = familyId.ModelId;
        var productInstanceData = _productDataProvider.GetData(productId, readAccess.RepositoryAccess);

        // The constructor takes product data before family data, the reverse of the fetch order
        // above.
        return new NewInstanceOperationData(operation, productInstanceData, familyData);
    }

    public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // No field is chosen here; the whole list, the operation and the read access go unchanged
        // to an extension GetData on the list.
        return _valueOperationDataProviders.GetData(operation, readAccess);
    }

    public SetReferenceIdOperationData GetData(SetReferenceIdOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // Same pattern for reference writes, using the reference-field provider list.
        return _referenceOperationDataProviders.GetData(operation, readAccess);
    }
}

/*
 * Supplies the operation data the merge needs for operations on objects of the predefined family
 * data type, with one instance per merge session scope. HandledDataTypes is computed once from the
 * data schema and names that single type. The three instance-value operations compute their own
 * data from the instance field provider. SetValue is routed to the list of field-specific
 * providers. NewInstance data is assembled here from the family object and its model.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.InstanceField;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;

[InstancePerMatchingLifetimeScopeAttribute(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentPredefinedFamilyOperationsDataProvider :
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>,
    IConcurrentDataProviderForOperationsOnSpecificDataType,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOpenedOperation, SetInstanceValueOpenedOperationData>,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetInstanceValueOperation, SetInstanceValueOperationData>,
    IConcurrentDataProviderForSpecificOperationOnSpecificDataType<ClearInstanceValueOperation, ClearInstanceValueOperationData>
{
    /// <summary>
    /// Field-specific providers, each of which carries one FieldId. SetValue requests are passed to
    /// this list as a whole.
    /// </summary>
    private readonly IReadOnlyList<IConcurrentDataProviderForOperationOnPredefinedFamilySpecificValueField> _valueOperationDataProviders;
    private readonly IConcurrentPredefinedFamilyDataProvider _familyDataProvider;
    private readonly IConcurrentPredefinedFamilyModelDataProvider _familyModelDataProvider;
    private readonly IConcurrentInstanceFieldDataProvider _instanceFieldDataProvider;

    public ConcurrentPredefinedFamilyOperationsDataProvider(IConcurrentRepositoryDataSchema dataSchema, IReadOnlyList<IConcurrentDataProviderForOperationOnPredefinedFamilySpecificValueField> valueOperationDataProviders, IConcurrentPredefinedFamilyDataProvider familyDataProvider, IConcurrentPredefinedFamilyModelDataProvider familyModelDataProvider, IConcurrentInstanceFieldDataProvider instanceFieldDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(instanceFieldDataProvider);
        Guard.ThrowIf.Argument.IsNull(familyModelDataProvider);
        Guard.ThrowIf.Argument.IsNull(familyDataProvider);
        Guard.ThrowIf.Argument.IsNull(dataSchema);
        Guard.ThrowIf.Argument.IsNull(valueOperationDataProviders);

        // Looks up the schema entry for the IPredefinedFamily interface. Its DataTypeId is the
        // only entry of HandledDataTypes, so the array always has exactly one element.
        var dataTypeId = dataSchema.GetData(typeof(IPredefinedFamily)).DataTypeId;
        HandledDataTypes = new[] { dataTypeId };

        _valueOperationDataProviders = valueOperationDataProviders;
        _familyDataProvider = familyDataProvider;
        _familyModelDataProvider = familyModelDataProvider;
        _instanceFieldDataProvider = instanceFieldDataProvider;
    }

    public IReadOnlyList<DataTypeId> HandledDataTypes { get; }

    public SetInstanceValueOpenedOperationData GetData(SetInstanceValueOpenedOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // The operation computes its own data; this provider only supplies the instance field
        // provider and the read access. The two methods that follow use the same pattern for their
        // operation types.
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

    public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // Resolved through a GetData extension over the list. That helper, not this method,
        // decides which provider serves the operation.
        return _valueOperationDataProviders.GetData(operation, readAccess);
    }

    public NewInstanceOperationData GetData(NewInstanceOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        var objectId = operation.RepositoryObjectId;
        // Both reads use the same object id. The family object comes from RepositoryAccess, and
        // its model comes from the model provider. The model provider gets the whole read access
        // because a transient family's model is read through DataAccess.
        var family = _familyDataProvider.GetData(objectId, readAccess.RepositoryAccess);
        var model = _familyModelDataProvider.GetData(objectId, readAccess);

        // The family must implement IRepositoryObjectData, or the cast throws InvalidCastException
        // before any data is built.
        return new NewInstanceOperationData(operation, model, (IRepositoryObjectData)family);
    }
}

/*
 * Serves as the merge-time data provider for the repository property description data type and
 * answers both new-instance and set-value operations. It answers new-instance requests itself by
 * reading the property description and the family description of the model that owns it. It passes
 * set-value requests on to the list of per-field providers injected at construction, such as the
 * category name and clarification providers. The handled type id is resolved once from the data
 * schema and stays fixed afterwards.
 */
using System.Collections.Generic;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentRepositoryPropertyDescriptionOperationsDataProvider
  :IConcurrentDataProviderForSpecificOperationOnSpecificDataType<NewInstanceOperation, NewInstanceOperationData>
  ,IConcurrentDataProviderForOperationsOnSpecificDataType
  ,IConcurrentDataProviderForSpecificOperationOnSpecificDataType<SetValueOperation, SetValueOperationData>
{
    private readonly IReadOnlyList<IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField> _valueOperationDataProviders;
    private readonly PropertyDescription.IConcurrentCustomFamilyPropertyDescriptionDataProvider                          _propertyDescriptionDataProvider;
    private readonly FamilyDescription.IConcurrentCustomFamilyDescriptionDataProvider                                    _familyDescriptionDataProvider;

    public ConcurrentRepositoryPropertyDescriptionOperationsDataProvider(
      IConcurrentRepositoryDataSchema dataSchema
      ,IReadOnlyList<IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField> valueOperationDataProviders
      ,PropertyDescription.IConcurrentCustomFamilyPropertyDescriptionDataProvider propertyDescriptionDataProvider
      ,FamilyDescription.IConcurrentCustomFamilyDescriptionDataProvider familyDescriptionDataProvider
    )
    {
        Guard.ThrowIf.Argument.IsNull(familyDescriptionDataProvider);
        Guard.ThrowIf.Argument.IsNull(propertyDescriptionDataProvider);
        Guard.ThrowIf.Argument.IsNull(dataSchema);
        Guard.ThrowIf.Argument.IsNull(valueOperationDataProviders);
        // Resolves the type id for IRepositoryPropertyDescription once. HandledDataTypes is a
        // one-element array holding that id, so this provider reports exactly one data type.
        var typeId = dataSchema.GetData(typeof(IRepositoryPropertyDescription)).DataTypeId;
        HandledDataTypes = new[]
                           {
                               typeId
                           };
        _valueOperationDataProviders    = valueOperationDataProviders;
        _propertyDescriptionDataProvider = propertyDescriptionDataProvider;
        _familyDescriptionDataProvider   = familyDescriptionDataProvider;
    }

    public IReadOnlyList<DataTypeId> HandledDataTypes
    {
        get;
    }

    public NewInstanceOperationData GetData(
      NewInstanceOperation operation
      ,IMergeRepositoryReadAccess readAccess
    )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);
        // The same repository object id is used twice: as the key for the property description,
        // and through its ModelId as the key for the owning family description.
        var                                              propertyId   = operation.RepositoryObjectId;
        IRepositoryObjectData                      propertyData = _propertyDescriptionDataProvider.GetData(propertyId, readAccess.RepositoryAccess);
        var                                              modelId      = operation.RepositoryObjectId.ModelId;
        IRepositoryRootObjectData modelData    = _familyDescriptionDataProvider.GetData(modelId, readAccess.RepositoryAccess);

        // The operation travels with both reads, so the result carries the model data and the
        // property data together.
        return new NewInstanceOperationData(operation, modelData, propertyData);
    }

    public SetValueOperationData GetData(
      SetValueOperation operation
      ,IMergeRepositoryReadAccess readAccess
    )
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // IReadOnlyList has no GetData of its own, so this calls an extension method over the
        // field providers. The operation and read access are handed to that extension unchanged.
        return _valueOperationDataProviders.GetData(operation, readAccess);
    }
}

/*
 * Supplies merge data for a SetValueOperation on the properties-order field of a custom family. It
 * loads the custom family the operation targets and lets the operation build its data from that
 * family plus the type-definition schema. It implements the custom-family value-field interface,
 * the element type of the value list in ConcurrentCustomFamilyOperationsDataProvider.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Custom;

[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentSetPropertiesOrderDataProvider
    : IConcurrentDataProviderForOperationOnCustomFamilySpecificValueField,
        IConcurrentDataProviderForOperationOnSpecificValueField,
        IConcurrentDataProviderForSpecificOperationOnSpecificDataField<SetValueOperation, SetValueOperationData, DataValueFieldId>,
        IConcurrentDataFieldIdProvider<DataValueFieldId>
{
    private readonly IConcurrentCustomFamilyDataProvider
        _familyDataProvider;

    private readonly IConcurrentTypeDefinitionSchema
        _typeDefinitionSchema;

    public ConcurrentSetPropertiesOrderDataProvider(
        IConcurrentCustomFamilyDataProvider familyDataProvider,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(familyDataProvider);

        _familyDataProvider = familyDataProvider;
        _typeDefinitionSchema = typeDefinitionSchema;
    }

    /// <summary>
    /// The key comes from FamilyDataFieldIds, the general family field set, not from
    /// CustomFamilyDataFieldIds.
    /// </summary>
    public DataValueFieldId FieldId => FamilyDataFieldIds.PropertiesOrder;

    public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // ObjectId names the custom family whose field is being written; it is read through
        // RepositoryAccess.
        var customFamilyData = _familyDataProvider.GetData(operation.ObjectId, readAccess.RepositoryAccess);

        // The operation builds the result itself from the family data and the type-definition
        // schema; this class only gathers those inputs.
        return operation.GetData(customFamilyData, _typeDefinitionSchema);
    }
}

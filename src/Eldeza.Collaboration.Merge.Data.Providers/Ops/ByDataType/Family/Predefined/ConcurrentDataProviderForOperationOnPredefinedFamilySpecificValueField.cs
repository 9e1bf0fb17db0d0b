/*
 * Base for providers that build SetValueOperationData for one value field of a predefined family.
 * The subclass supplies the field id. GetData loads the family object by the operation's ObjectId,
 * then lets the operation compute its own data against the type definition schema.
 */
using Prisarix.Common.Guard;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;

internal abstract class ConcurrentDataProviderForOperationOnPredefinedFamilySpecificValueField :
    IConcurrentDataProviderForOperationOnPredefinedFamilySpecificValueField
{
    private readonly IConcurrentPredefinedFamilyDataProvider _familyDataProvider;
    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

    protected ConcurrentDataProviderForOperationOnPredefinedFamilySpecificValueField(IConcurrentPredefinedFamilyDataProvider familyDataProvider, IConcurrentTypeDefinitionSchema typeDefinitionSchema, DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(familyDataProvider);

        _familyDataProvider = familyDataProvider;
        _typeDefinitionSchema = typeDefinitionSchema;
        FieldId = fieldId;
    }

    /// <summary>
    /// Set once in the constructor from the id the subclass passes in, and never changed
    /// afterwards.
    /// </summary>
    public DataValueFieldId FieldId { get; }

    public SetValueOperationData GetData(SetValueOperation operation, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        // The family is read through RepositoryAccess only. The cast on the next line needs the
        // returned object to implement IRepositoryObjectData, or it throws InvalidCastException.
        var data = _familyDataProvider.GetData(operation.ObjectId, readAccess.RepositoryAccess);

        return operation.GetData((IRepositoryObjectData)data, _typeDefinitionSchema);
    }
}

/*
 * Supplies the data a set-value merge operation needs when it targets one value field of a
 * repository property description. Subclasses fix which field by passing its id to the
 * constructor. GetData then reads the property description named by the operation's object id and
 * lets the operation take its data from that record, using the type definition schema.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.ByFieldType;
using Eldeza.Collaboration.Merge.Data.Providers.Ops.Utils;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.RepositoryPropertyDesc;

internal abstract class ConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField
  :IConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField
{
    private readonly PropertyDescription.IConcurrentCustomFamilyPropertyDescriptionDataProvider _propertyDataProvider;
    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

    protected ConcurrentDataProviderForOperationOnRepositoryPropertyDescriptionSpecificValueField(
      PropertyDescription.IConcurrentCustomFamilyPropertyDescriptionDataProvider propertyDataProvider
      ,IConcurrentTypeDefinitionSchema typeDefinitionSchema
      ,DataValueFieldId fieldId
    )
    {
        // The field id is checked first, so a null id is the error reported even when the other
        // arguments are null as well.
        Guard.ThrowIf.Argument.IsNull(fieldId);
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(propertyDataProvider);
        _propertyDataProvider = propertyDataProvider;
        _typeDefinitionSchema = typeDefinitionSchema;
        FieldId               = fieldId;
    }

    public DataValueFieldId FieldId
    {
        get;
    }

    public SetValueOperationData GetData(
      SetValueOperation operation
      ,IMergeRepositoryReadAccess readAccess
    )
    {
        // Both arguments are checked before any repository read, so a null input throws without
        // touching the repository.
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(operation);

        var propertyData = _propertyDataProvider.GetData(operation.ObjectId, readAccess.RepositoryAccess);

        return operation.GetData(propertyData, _typeDefinitionSchema);
    }
}

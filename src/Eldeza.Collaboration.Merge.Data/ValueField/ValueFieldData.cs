/*
 * Describes a value field: its id, the runtime Type of its values and the id of their type
 * definition. Each of these is checked for null on construction.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.ValueField;

public sealed class ValueFieldData
{
    public ValueFieldData(DataValueFieldId fieldId, Type valueType, TypeDefinitionId valueTypeDefinitionId)
    {
        Guard.ThrowIf.Argument.IsNull(valueTypeDefinitionId);
        Guard.ThrowIf.Argument.IsNull(valueType);
        Guard.ThrowIf.Argument.IsNull(fieldId);


        FieldId = fieldId;
        ValueType = valueType;
        ValueTypeDefinitionId = valueTypeDefinitionId;
    }

    public DataValueFieldId FieldId { get; }

    public Type ValueType { get; }

    public TypeDefinitionId ValueTypeDefinitionId { get; }
}

/*
 * An immutable value for one instance field. It holds the field, the runtime Type of the value,
 * the type definition id and the value as an object. The constructor rejects null for each
 * argument.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.ValueField;

public sealed class InstanceValueData
{
    public InstanceValueData(InstanceFieldData field, Type valueType, TypeDefinitionId valueTypeDefinitionId, object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(valueTypeDefinitionId);
        Guard.ThrowIf.Argument.IsNull(valueType);
        Guard.ThrowIf.Argument.IsNull(field);

        Field = field;
        ValueType = valueType;
        ValueTypeDefinitionId = valueTypeDefinitionId;
        Value = value;
    }

    public InstanceFieldData Field { get; }

    public Type ValueType { get; }

    public TypeDefinitionId ValueTypeDefinitionId { get; }

    public object Value { get; }
}

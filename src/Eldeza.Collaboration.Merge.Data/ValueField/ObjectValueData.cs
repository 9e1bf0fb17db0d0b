/*
 * An immutable pairing of a value field description with its boxed value; neither may be null.
 */
namespace Eldeza.Collaboration.Merge.Data.ValueField;

public sealed class ObjectValueData
{
    public ObjectValueData(ValueFieldData field, object value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(field);

        Field = field;
        Value = value;
    }

    public ValueFieldData Field { get; }

    public object Value { get; }
}

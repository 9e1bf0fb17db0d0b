/*
 * Abstract base that holds a non-null string field identifier; ToString and an explicit cast to
 * string return it, and the cast rejects a null wrapper.
 */
namespace Eldeza.ModelsRepository.DataProvider;

public abstract class TransientDataFieldId
{
    protected readonly string FieldId;

    protected TransientDataFieldId(string fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        FieldId = fieldId;
    }

    public static explicit operator string(TransientDataFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        return fieldId.FieldId;
    }

    public override string ToString() => FieldId;
}

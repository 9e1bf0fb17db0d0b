/*
 * Holds the non-null text of one row cell; its status is always Valid, and ToString returns the
 * text.
 */
using Eldeza.TableView;

using static Guard.ThrowIf.Argument;

namespace Eldeza.Specification;

internal sealed class RowField : SpecificationData.IRowField
{
    public RowField(string value)
    {
        IsNull(value);
        Value = value;
    }

    public string Value { get; }
    public RowFieldValidationStatus Status => RowFieldValidationStatus.Valid;
    public override string ToString() => Value;
}

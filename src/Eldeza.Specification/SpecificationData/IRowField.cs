using Eldeza.TableView;

namespace Eldeza.Specification.SpecificationData;

/// <summary>
/// One cell of a specification row.
/// </summary>
public interface IRowField
{
    string Value { get; }
    RowFieldValidationStatus Status { get; }
}

namespace Eldeza.Specification.SpecificationData;

/// <summary>
/// A chapter of a specification table: its heading row first, then its item rows.
/// </summary>
public interface ITableChapter
{
    string Id { get; }
    IReadOnlyList<Row> Rows { get; }
}

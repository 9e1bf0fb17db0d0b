namespace Eldeza.Specification.SpecificationData;

/// <summary>
/// A built specification table.
/// </summary>
public interface ITable
{
    /// <summary>
    /// True when the user gave no order and the rows follow the equipment type order.
    /// </summary>
    bool IsDefaultOrder { get; }
    IReadOnlyList<ColumnData> Columns { get; }
    IReadOnlyList<ITableChapter> Chapters { get; }
}

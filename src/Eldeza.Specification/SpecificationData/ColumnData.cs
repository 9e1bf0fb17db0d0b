using static Guard.ThrowIf.Argument;

namespace Eldeza.Specification.SpecificationData;

/// <summary>
/// A table column: its caption, its width and the id its row fields are keyed by.
/// </summary>
public sealed class ColumnData
{
    public ColumnData(string name, double width, string columnId)
    {
        IsNull(name);
        IsNull(columnId);
        Name = name;
        Width = width;
        ColumnId = columnId;
    }

    public string Name { get; }
    public double Width { get; }
    public string ColumnId { get; }
}

// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the value format of a cell of a table entity.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// How a cell's number is shown.
    /// </summary>
    public sealed record McTableCellValueFormat(McTableCellValueType Type, McTableCellPrecision Precision, bool ShowTrailingZeros);
}

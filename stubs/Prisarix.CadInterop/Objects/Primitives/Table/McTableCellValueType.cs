// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the kind of a table cell's value.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// The kind of value a cell shows.
    /// </summary>
    public enum McTableCellValueType
    {
        Undefined,
        Text,
        Long,
        Decimal,
    }
}

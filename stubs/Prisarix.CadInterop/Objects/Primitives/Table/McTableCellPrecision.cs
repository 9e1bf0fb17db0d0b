// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the decimal places of a table cell's number.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// How many decimal places a cell's number shows.
    /// </summary>
    public enum McTableCellPrecision
    {
        Default,
        Integer,
        Decimal1,
        Decimal2,
        Decimal3,
        Decimal4,
        Decimal5,
        Decimal6,
        Decimal7,
        Decimal8,
        Decimal9,
    }
}

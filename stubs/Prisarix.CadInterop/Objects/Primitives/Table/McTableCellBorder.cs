// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a cell border of a table entity.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// A border's line weight code and colour; null values are not overridden.
    /// </summary>
    public readonly record struct McTableCellBorder(int? Weight, Color? Color);
}

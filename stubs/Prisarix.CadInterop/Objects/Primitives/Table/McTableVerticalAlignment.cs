// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a table cell's vertical alignment.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// Where a cell's text stands in the cell's height.
    /// </summary>
    public enum McTableVerticalAlignment
    {
        Top,
        Middle,
        Bottom,
    }
}

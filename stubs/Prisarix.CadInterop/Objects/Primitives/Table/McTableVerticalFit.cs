// Stand-in for the CAD host's interop library (Prisarix.CadInterop): how a table cell's text is fitted in its height.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// How a cell's text is fitted in its height: left as it is, shrunk, expanded, or given more rows.
    /// </summary>
    public enum McTableVerticalFit
    {
        None,
        Shrink,
        Expand,
        AddRows,
    }
}

// Stand-in for the CAD host's interop library (Prisarix.CadInterop): how a table cell's text is fitted across its width.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// How a cell's text is fitted across its width: left as it is, shrunk, or wrapped.
    /// </summary>
    public enum McTableHorizontalFit
    {
        None,
        Shrink,
        Wrap,
    }
}

// Stand-in for the CAD host's interop library (Prisarix.CadInterop): how a table is split into pages.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// How a table is split into pages; the table is laid out as a whole.
    /// </summary>
    public enum McTablePageMode
    {
        None,
    }
}

// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a row of a table entity.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// A row: its height in millimetres.
    /// </summary>
    public sealed record McTableRowSnapshot(double Height);
}

// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a column of a table entity.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// A column: its width in millimetres and whether it is hidden.
    /// </summary>
    public sealed record McTableColumnSnapshot(double Width, bool Hidden);
}

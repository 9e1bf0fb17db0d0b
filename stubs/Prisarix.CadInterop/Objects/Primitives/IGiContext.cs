// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what a draw context tells of the draw.
namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The kind of draw the host is making.
    /// </summary>
    public interface IGiContext
    {
        /// <summary>
        /// Whether the draw goes to a plot or an export.
        /// </summary>
        bool IsPlotGeneration();
    }
}

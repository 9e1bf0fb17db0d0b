// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a contour of a planar sketch.
namespace Prisarix.CadInterop.ParametricModeling
{
    /// <summary>
    /// A contour of a planar sketch: a polyline, a circle or a line.
    /// </summary>
    public abstract class PlanarSketchContour
    {
    }
}

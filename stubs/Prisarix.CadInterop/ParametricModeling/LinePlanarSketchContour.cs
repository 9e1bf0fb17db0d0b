// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a line contour of a planar sketch.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.ParametricModeling
{
    /// <summary>
    /// A line segment from its start to its end point.
    /// </summary>
    public sealed class LinePlanarSketchContour(CadPoint3D startPoint, CadPoint3D endPoint) : PlanarSketchContour
    {
        public CadPoint3D StartPoint { get; } = startPoint;

        public CadPoint3D EndPoint { get; } = endPoint;
    }
}

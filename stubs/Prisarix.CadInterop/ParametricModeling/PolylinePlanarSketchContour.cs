// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a polyline contour of a planar sketch.
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.ParametricModeling
{
    /// <summary>
    /// A polyline through its points.
    /// </summary>
    public sealed class PolylinePlanarSketchContour(IReadOnlyList<CadPoint3D> points) : PlanarSketchContour
    {
        public IReadOnlyList<CadPoint3D> Points { get; } = points;
    }
}

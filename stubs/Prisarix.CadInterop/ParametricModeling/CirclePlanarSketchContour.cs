// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a circle contour of a planar sketch.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.ParametricModeling
{
    /// <summary>
    /// A circle by its centre and radius (drawing units).
    /// </summary>
    public sealed class CirclePlanarSketchContour(CadPoint3D center, double radius) : PlanarSketchContour
    {
        public CadPoint3D Center { get; } = center;

        public double Radius { get; } = radius;
    }
}

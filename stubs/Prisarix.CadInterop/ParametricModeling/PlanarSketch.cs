// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a planar sketch of a 3D part.
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.ParametricModeling
{
    /// <summary>
    /// A named sketch on a plane (its axes and normal) with its contours.
    /// </summary>
    public struct PlanarSketch
    {
        public string Name { get; set; }

        public CadVector3D Axis1 { get; set; }

        public CadVector3D Axis2 { get; set; }

        public CadVector3D Normal { get; set; }

        public IReadOnlyList<PlanarSketchContour> Contours { get; set; }
    }
}

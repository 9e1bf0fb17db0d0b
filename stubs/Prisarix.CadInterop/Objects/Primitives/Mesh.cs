// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a triangle mesh the host makes of a parametric part.
using System.Collections.Generic;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A mesh in drawing units: its vertices and a flat list of vertex indices, three per triangle.
    /// </summary>
    public sealed record Mesh(IReadOnlyList<CadPoint3D> Vertices, IReadOnlyList<int> Faces)
    {
        /// <summary>
        /// The colour the mesh is drawn in.
        /// </summary>
        public Color Color { get; init; }

        /// <summary>
        /// The transparency the mesh is drawn with.
        /// </summary>
        public Transparency Transparency { get; init; }
    }
}

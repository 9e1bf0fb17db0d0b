// Stand-in for Xbim.ModelGeometry.Scene.XbimMeshGeometry3D (Xbim toolkit, not served): an
// indexed triangle mesh.
using System.Collections.Generic;
using Xbim.Common.Geometry;

namespace Xbim.ModelGeometry.Scene
{
    public sealed class XbimMeshGeometry3D
    {
        public List<XbimPoint3D> Positions { get; set; } = new();

        public List<XbimVector3D> Normals { get; set; } = new();

        /// <summary>Indices into Positions, three per triangle.</summary>
        public List<int> TriangleIndices { get; set; } = new();

        public int TriangleIndexCount => TriangleIndices.Count;
    }
}

/*
 * Compares xBIM triangle meshes for equality while tolerating tiny floating-point differences in
 * vertex positions. Positions must match in count and order, with each coordinate within 1e-05 as
 * judged by EqualsWithEpsilon. Triangle indices must match exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Xbim.Common.Geometry;
using Xbim.ModelGeometry.Scene;

namespace Eldeza.IfcImportTool.Xbim5
{
    public sealed class EpsilonMeshComparer : IEqualityComparer<XbimMeshGeometry3D>
    {
        private sealed class EpsilonPointComparer : IEqualityComparer<XbimPoint3D>
        {
            public bool Equals(XbimPoint3D a, XbimPoint3D b)
                => a.X.EqualsWithEpsilon(b.X, 1e-05) && a.Y.EqualsWithEpsilon(b.Y, 1e-05) && a.Z.EqualsWithEpsilon(b.Z, 1e-05);

            public int GetHashCode(XbimPoint3D obj)
                => obj.GetHashCode();
        }

        private readonly EpsilonPointComparer _epsilonPointComparer = new();

        public bool Equals(XbimMeshGeometry3D? x, XbimMeshGeometry3D? y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (x is null)
            {
                return false;
            }
            if (y is null)
            {
                return false;
            }
            return
                x.Positions.SequenceEqual(y.Positions, _epsilonPointComparer) && x.TriangleIndices.SequenceEqual(y.TriangleIndices);
        }

        public int GetHashCode(XbimMeshGeometry3D mesh)
        {
            Guard.ThrowIf.Argument.IsNull(mesh, nameof(mesh));
            // Only the triangle indices are hashed, so meshes that are equal under the tolerance
            // also hash alike. For example, indices 0, 1, 2 give ((0*397+0)*397+1)*397+2 = 399,
            // and overflow wraps in the default unchecked context.
            return mesh.TriangleIndices.Aggregate(0, (hashCode, faceIndex) => hashCode * 397 + faceIndex);
        }
    }
}

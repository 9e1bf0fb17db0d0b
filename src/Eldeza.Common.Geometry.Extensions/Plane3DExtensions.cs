using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

using System;
using Eldeza.Geometry;

namespace Eldeza.Common.Geometry.Extensions;

/// <summary>
/// Planes through triangles and the crossing of a plane by a ray, as the dynamic UCS search over mesh faces uses them.
/// </summary>
public static class Plane3DExtensions
{
    extension(Plane3D)
    {
        /// <summary>
        /// The plane through three points, its normal (b - a) x (c - a) turned to unit length, at the first point;
        /// false when the points lie on one line.
        /// </summary>
        public static bool TryCreate(in Position3D first, in Position3D second, in Position3D third, out Plane3D plane)
        {
            var normal = (second - first).ToVector3().CrossProduct((third - first).ToVector3());
            if (normal.Length() < double.Epsilon)
            {
                plane = default;
                return false;
            }

            plane = new Plane3D(first, normal.Normalize(ZeroVectorStrategy.DoNothing));
            return true;
        }
    }

    extension(Plane3D plane)
    {
        /// <summary>
        /// The distance along the ray, in multiples of its direction, at which it crosses the plane (negative when the
        /// plane lies behind its origin); false when the ray runs parallel to the plane.
        /// </summary>
        public bool Raycast(in Ray ray, out Meter distance)
        {
            var approach = ray.Direction.DotProduct(plane.Normal);
            if (Math.Abs(approach) < double.Epsilon)
            {
                distance = Meter.Zero;
                return false;
            }

            distance = ValueObjectsAccess.Meter.FromMeter((plane.Origin - ray.Origin).ToVector3().DotProduct(plane.Normal) / approach);
            return true;
        }
    }
}

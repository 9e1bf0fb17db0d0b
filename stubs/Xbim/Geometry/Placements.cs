// Stand-in for the Xbim geometry engine's placement maths (not served): IFC placements and
// transformation operators as matrices (row vectors, p' = p * M).
using System;
using System.Linq;
using Xbim.Common.Exceptions;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Geometry.Engine.Interop
{
    internal static class Placements
    {
        public static XbimMatrix3D ToMatrix(IIfcObjectPlacement? placement)
        {
            switch (placement)
            {
                case null:
                    return XbimMatrix3D.Identity;
                case IIfcLocalPlacement local:
                    // The relative placement is applied first, then the placement it is relative to.
                    return XbimMatrix3D.Multiply(ToMatrix(local.RelativePlacement), ToMatrix(local.PlacementRelTo));
                // Any other object placement, such as an IFC grid placement, throws in this stub,
                // whereas the toolkit's engine also converts grid placements.
                default:
                    throw new XbimException($"Placement {placement.GetType().Name} is not supported.");
            }
        }

        public static XbimMatrix3D ToMatrix(IIfcAxis2Placement placement)
        {
            switch (placement)
            {
                case IIfcAxis2Placement3D placement3D:
                {
                    XbimVector3D z = Direction(placement3D.Axis, new XbimVector3D(0, 0, 1));
                    XbimVector3D reference = Direction(placement3D.RefDirection, new XbimVector3D(1, 0, 0));
                    // The X axis is the reference direction made orthogonal to Z.
                    XbimVector3D x = Subtract(reference, Scale(z, reference.DotProduct(z))).Normalized();
                    if (x.Length == 0)
                    {
                        x = Math.Abs(z.X) < 0.9 ? new XbimVector3D(1, 0, 0) : new XbimVector3D(0, 1, 0);
                        x = Subtract(x, Scale(z, x.DotProduct(z))).Normalized();
                    }
                    return XbimMatrix3D.FromAxes(x, z.CrossProduct(x), z, Point(placement3D.Location));
                }
                case IIfcAxis2Placement2D placement2D:
                {
                    XbimVector3D x = Direction(placement2D.RefDirection, new XbimVector3D(1, 0, 0));
                    x = new XbimVector3D(x.X, x.Y, 0).Normalized();
                    return XbimMatrix3D.FromAxes(x, new XbimVector3D(-x.Y, x.X, 0), new XbimVector3D(0, 0, 1), Point(placement2D.Location));
                }
                default:
                    throw new XbimException($"Placement {placement.GetType().Name} is not supported.");
            }
        }

        /// <summary>Axes default to the standard ones; scale defaults to 1.</summary>
        public static XbimMatrix3D ToMatrix(IIfcCartesianTransformationOperator transformation)
        {
            // Only the single Scale is read and applied to all three axes, so a non-uniform 3D
            // operator's second and third scales (for Y and Z in IFC) are ignored in this stub.
            double scale = transformation.Scale?.Value is double s ? s : 1d;
            XbimVector3D x = Direction(transformation.Axis1, new XbimVector3D(1, 0, 0));
            XbimVector3D y = Direction(transformation.Axis2, new XbimVector3D(0, 1, 0));
            XbimVector3D z = transformation is IIfcCartesianTransformationOperator3D operator3D
                ? Direction(operator3D.Axis3, x.CrossProduct(y).Normalized())
                : x.CrossProduct(y).Normalized();
            return XbimMatrix3D.FromAxes(Scale(x, scale), Scale(y, scale), Scale(z, scale), Point(transformation.LocalOrigin));
        }

        public static XbimPoint3D Point(IIfcCartesianPoint point)
        {
            double[] c = point.Coordinates.Select(v => (double)v).ToArray();
            return new XbimPoint3D(c.Length > 0 ? c[0] : 0, c.Length > 1 ? c[1] : 0, c.Length > 2 ? c[2] : 0);
        }

        public static XbimVector3D Direction(IIfcDirection? direction, XbimVector3D fallback)
        {
            if (direction is null)
            {
                return fallback;
            }
            double[] r = direction.DirectionRatios.Select(v => (double)v).ToArray();
            return new XbimVector3D(r.Length > 0 ? r[0] : 0, r.Length > 1 ? r[1] : 0, r.Length > 2 ? r[2] : 0).Normalized();
        }

        private static XbimVector3D Scale(XbimVector3D v, double factor) => new(v.X * factor, v.Y * factor, v.Z * factor);

        private static XbimVector3D Subtract(XbimVector3D a, XbimVector3D b) => new(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    }
}

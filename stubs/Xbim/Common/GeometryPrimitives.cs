// Stand-in for Xbim.Common.Geometry (Xbim toolkit, not served): points, vectors, boxes and
// matrices the IFC helper (Eldeza.IfcImportTool.Xbim5) calls. Matrices act on row vectors (p' = p * M), as in the toolkit.
using System;

namespace Xbim.Common.Geometry
{
    /// <summary>
    /// X, Y and Z are get-only properties in this stub, so code that assigns a single coordinate of
    /// a point will not compile here, unlike the Xbim toolkit, where they are public mutable
    /// fields.
    /// </summary>
    public readonly struct XbimPoint3D : IEquatable<XbimPoint3D>
    {
        public XbimPoint3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public bool Equals(XbimPoint3D other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);

        public override bool Equals(object? obj) => obj is XbimPoint3D other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(X, Y, Z);

        public override string ToString() => $"{X},{Y},{Z}";
    }

    /// <summary>
    /// As with points, the coordinates are read-only properties in this stub, while the Xbim
    /// toolkit's vector exposes them as public fields that can be set.
    /// </summary>
    public readonly struct XbimVector3D
    {
        public XbimVector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        public XbimVector3D CrossProduct(XbimVector3D other)
            => new(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);

        public double DotProduct(XbimVector3D other) => X * other.X + Y * other.Y + Z * other.Z;

        public XbimVector3D Normalized()
        {
            double length = Length;
            return length == 0 ? this : new XbimVector3D(X / length, Y / length, Z / length);
        }

        public static XbimVector3D operator -(XbimVector3D v) => new(-v.X, -v.Y, -v.Z);
    }

    public readonly struct XbimQuaternion
    {
        public XbimQuaternion(double x, double y, double z, double w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public double W { get; }
    }

    /// <summary>Axis-aligned box; Empty has no extent and takes the other box on Union.</summary>
    public struct XbimRect3D
    {
        public XbimRect3D(XbimPoint3D min, XbimPoint3D max)
        {
            Min = min;
            Max = max;
            IsEmpty = false;
        }

        public static XbimRect3D Empty => new() { IsEmpty = true };

        public bool IsEmpty { get; private set; }

        public XbimPoint3D Min { get; private set; }

        public XbimPoint3D Max { get; private set; }

        public void Union(XbimRect3D other)
        {
            if (other.IsEmpty)
            {
                return;
            }
            if (IsEmpty)
            {
                this = other;
                return;
            }
            Min = new XbimPoint3D(Math.Min(Min.X, other.Min.X), Math.Min(Min.Y, other.Min.Y), Math.Min(Min.Z, other.Min.Z));
            Max = new XbimPoint3D(Math.Max(Max.X, other.Max.X), Math.Max(Max.Y, other.Max.Y), Math.Max(Max.Z, other.Max.Z));
        }

        public void Union(XbimPoint3D point) => Union(new XbimRect3D(point, point));
    }

    /// <summary>4x4 affine matrix; rows 1-3 are the local X, Y, Z axes, row 4 the offset.</summary>
    public struct XbimMatrix3D
    {
        public double M11, M12, M13, M14;
        public double M21, M22, M23, M24;
        public double M31, M32, M33, M34;
        public double OffsetX, OffsetY, OffsetZ, M44;

        public static XbimMatrix3D Identity => new() { M11 = 1, M22 = 1, M33 = 1, M44 = 1 };

        /// <summary>A matrix whose rows are the given axes and whose offset is the given point.</summary>
        public static XbimMatrix3D FromAxes(XbimVector3D xAxis, XbimVector3D yAxis, XbimVector3D zAxis, XbimPoint3D offset)
            => new()
            {
                M11 = xAxis.X, M12 = xAxis.Y, M13 = xAxis.Z,
                M21 = yAxis.X, M22 = yAxis.Y, M23 = yAxis.Z,
                M31 = zAxis.X, M32 = zAxis.Y, M33 = zAxis.Z,
                OffsetX = offset.X, OffsetY = offset.Y, OffsetZ = offset.Z, M44 = 1
            };

        public XbimVector3D Right => new(M11, M12, M13);

        public XbimVector3D Up => new(M21, M22, M23);

        public XbimVector3D Down => -Up;

        public XbimVector3D Backward => new(M31, M32, M33);

        public XbimVector3D Translation => new(OffsetX, OffsetY, OffsetZ);

        /// <summary>a * b: applies a first, then b.</summary>
        public static XbimMatrix3D Multiply(XbimMatrix3D a, XbimMatrix3D b)
            => new()
            {
                M11 = a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31 + a.M14 * b.OffsetX,
                M12 = a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32 + a.M14 * b.OffsetY,
                M13 = a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33 + a.M14 * b.OffsetZ,
                M14 = a.M11 * b.M14 + a.M12 * b.M24 + a.M13 * b.M34 + a.M14 * b.M44,
                M21 = a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31 + a.M24 * b.OffsetX,
                M22 = a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32 + a.M24 * b.OffsetY,
                M23 = a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33 + a.M24 * b.OffsetZ,
                M24 = a.M21 * b.M14 + a.M22 * b.M24 + a.M23 * b.M34 + a.M24 * b.M44,
                M31 = a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31 + a.M34 * b.OffsetX,
                M32 = a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32 + a.M34 * b.OffsetY,
                M33 = a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33 + a.M34 * b.OffsetZ,
                M34 = a.M31 * b.M14 + a.M32 * b.M24 + a.M33 * b.M34 + a.M34 * b.M44,
                OffsetX = a.OffsetX * b.M11 + a.OffsetY * b.M21 + a.OffsetZ * b.M31 + a.M44 * b.OffsetX,
                OffsetY = a.OffsetX * b.M12 + a.OffsetY * b.M22 + a.OffsetZ * b.M32 + a.M44 * b.OffsetY,
                OffsetZ = a.OffsetX * b.M13 + a.OffsetY * b.M23 + a.OffsetZ * b.M33 + a.M44 * b.OffsetZ,
                M44 = a.OffsetX * b.M14 + a.OffsetY * b.M24 + a.OffsetZ * b.M34 + a.M44 * b.M44
            };

        public XbimPoint3D Transform(XbimPoint3D p)
            => new(p.X * M11 + p.Y * M21 + p.Z * M31 + OffsetX,
                p.X * M12 + p.Y * M22 + p.Z * M32 + OffsetY,
                p.X * M13 + p.Y * M23 + p.Z * M33 + OffsetZ);

        /// <summary>
        /// Splits the matrix into scale, rotation and translation; false when an axis has no
        /// length, so no rotation can be read.
        /// </summary>
        public bool Decompose(out XbimVector3D scale, out XbimQuaternion rotation, out XbimVector3D translation)
        {
            translation = Translation;
            double sx = Right.Length, sy = Up.Length, sz = Backward.Length;
            scale = new XbimVector3D(sx, sy, sz);
            if (sx == 0 || sy == 0 || sz == 0)
            {
                rotation = new XbimQuaternion(0, 0, 0, 1);
                return false;
            }
            double r11 = M11 / sx, r12 = M12 / sx, r13 = M13 / sx;
            double r21 = M21 / sy, r22 = M22 / sy, r23 = M23 / sy;
            double r31 = M31 / sz, r32 = M32 / sz, r33 = M33 / sz;
            double trace = r11 + r22 + r33;
            if (trace > 0)
            {
                double s = Math.Sqrt(trace + 1) * 2;
                rotation = new XbimQuaternion((r23 - r32) / s, (r31 - r13) / s, (r12 - r21) / s, s / 4);
            }
            else if (r11 > r22 && r11 > r33)
            {
                double s = Math.Sqrt(1 + r11 - r22 - r33) * 2;
                rotation = new XbimQuaternion(s / 4, (r12 + r21) / s, (r31 + r13) / s, (r23 - r32) / s);
            }
            else if (r22 > r33)
            {
                double s = Math.Sqrt(1 + r22 - r11 - r33) * 2;
                rotation = new XbimQuaternion((r12 + r21) / s, s / 4, (r23 + r32) / s, (r31 - r13) / s);
            }
            else
            {
                double s = Math.Sqrt(1 + r33 - r11 - r22) * 2;
                rotation = new XbimQuaternion((r31 + r13) / s, (r23 + r32) / s, s / 4, (r12 - r21) / s);
            }
            return true;
        }
    }
}

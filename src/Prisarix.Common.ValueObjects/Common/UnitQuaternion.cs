using System;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// A rotation as a unit quaternion (w, x, y, z); its axes are the rotated unit axes.
/// </summary>
public readonly struct UnitQuaternion
{
    public static readonly UnitQuaternion Identity = new(1, 0, 0, 0);

    private readonly double _w, _x, _y, _z;

    private UnitQuaternion(double w, double x, double y, double z)
    {
        var norm = Math.Sqrt(w * w + x * x + y * y + z * z);
        (_w, _x, _y, _z) = (w / norm, x / norm, y / norm, z / norm);
    }

    /// <summary>
    /// The rotation of the matrix's axes; its translation is left out.
    /// </summary>
    public static UnitQuaternion Create(in TransformationMatrix matrix)
    {
        Guard.ThrowIf.Argument.IsNull(matrix);

        var (x, y, z) = (matrix.XAxis, matrix.YAxis, matrix.ZAxis);
        var trace = x.X + y.Y + z.Z;
        if (trace > 0)
        {
            var s = Math.Sqrt(trace + 1) * 2;
            return new UnitQuaternion(s / 4, (y.Z - z.Y) / s, (z.X - x.Z) / s, (x.Y - y.X) / s);
        }

        if (x.X > y.Y && x.X > z.Z)
        {
            var s = Math.Sqrt(1 + x.X - y.Y - z.Z) * 2;
            return new UnitQuaternion((y.Z - z.Y) / s, s / 4, (y.X + x.Y) / s, (z.X + x.Z) / s);
        }

        if (y.Y > z.Z)
        {
            var s = Math.Sqrt(1 + y.Y - x.X - z.Z) * 2;
            return new UnitQuaternion((z.X - x.Z) / s, (y.X + x.Y) / s, s / 4, (z.Y + y.Z) / s);
        }

        var t = Math.Sqrt(1 + z.Z - x.X - y.Y) * 2;
        return new UnitQuaternion((x.Y - y.X) / t, (z.X + x.Z) / t, (z.Y + y.Z) / t, t / 4);
    }

    /// <summary>
    /// The turn by <paramref name="angle"/> around <paramref name="axis"/> (right hand).
    /// </summary>
    public static UnitQuaternion Create(in Vector3 axis, Angle angle)
    {
        var unitAxis = axis.Normalize(ZeroVectorStrategy.Throw);
        var sine = Math.Sin(angle.Radians / 2);
        return new UnitQuaternion(Math.Cos(angle.Radians / 2), unitAxis.X * sine, unitAxis.Y * sine, unitAxis.Z * sine);
    }

    public Vector3 XAxis() => new(1 - 2 * (_y * _y + _z * _z), 2 * (_x * _y + _w * _z), 2 * (_x * _z - _w * _y));

    public Vector3 YAxis() => new(2 * (_x * _y - _w * _z), 1 - 2 * (_x * _x + _z * _z), 2 * (_y * _z + _w * _x));

    public Vector3 ZAxis() => new(2 * (_x * _z + _w * _y), 2 * (_y * _z - _w * _x), 1 - 2 * (_x * _x + _y * _y));

    /// <summary>
    /// <paramref name="inner"/> first, then <paramref name="outer"/>, as matrices compose.
    /// </summary>
    public static UnitQuaternion operator *(UnitQuaternion outer, UnitQuaternion inner) => new(
        outer._w * inner._w - outer._x * inner._x - outer._y * inner._y - outer._z * inner._z,
        outer._w * inner._x + outer._x * inner._w + outer._y * inner._z - outer._z * inner._y,
        outer._w * inner._y - outer._x * inner._z + outer._y * inner._w + outer._z * inner._x,
        outer._w * inner._z + outer._x * inner._y - outer._y * inner._x + outer._z * inner._w);
}

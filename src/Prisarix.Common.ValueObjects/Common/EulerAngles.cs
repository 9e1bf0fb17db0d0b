namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Поворот, заданный углами вокруг осей X, Y и Z: матрица Rz·Ry·Rx (сначала вокруг X, затем Y,
/// затем Z), как его читает форматирование преобразований.
/// </summary>
public static class EulerAngles
{
    /// <summary>
    /// Поворот без переноса по углам вокруг X, Y и Z.
    /// </summary>
    public static TransformationMatrixStruct From(Angle x, Angle y, Angle z)
    {
        double cx = Angle.Cos(x), sx = Angle.Sin(x);
        double cy = Angle.Cos(y), sy = Angle.Sin(y);
        double cz = Angle.Cos(z), sz = Angle.Sin(z);

        return new TransformationMatrixStruct(
            Position3D.Zero,
            new Vector3(cz * cy, sz * cy, -sy),
            new Vector3(cz * sy * sx - sz * cx, sz * sy * sx + cz * cx, cy * sx),
            new Vector3(cz * sy * cx + sz * sx, sz * sy * cx - cz * sx, cy * cx));
    }

    /// <summary>
    /// Углы вокруг X, Y и Z поворота матрицы (обратное к <see cref="From"/>; Y в [-π/2, π/2]).
    /// </summary>
    public static void Extract(in TransformationMatrixStruct matrix, out Angle x, out Angle y, out Angle z)
    {
        Vector3 xAxis = matrix.XAxis();
        x = new Angle(Math.Atan2(matrix.YAxis().Z, matrix.ZAxis().Z));
        y = Angle.Asin(Math.Clamp(-xAxis.Z, -1d, 1d));
        z = new Angle(Math.Atan2(xAxis.Y, xAxis.X));
    }
}

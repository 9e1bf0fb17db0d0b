using System;

namespace Prisarix.Utils
{
    /// <summary>
    /// Точка (вектор) трёхмерного пространства.
    /// </summary>
    public readonly struct Point3d
    {
        /// <summary>
        /// Создаёт точку по координатам.
        /// </summary>
        public Point3d(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>Координата X</summary>
        public double X { get; }

        /// <summary>Координата Y</summary>
        public double Y { get; }

        /// <summary>Координата Z</summary>
        public double Z { get; }

        /// <summary>
        /// Разность точек (вектор от <paramref name="b"/> к <paramref name="a"/>).
        /// </summary>
        public static Point3d operator -(Point3d a, Point3d b) => new(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        /// <summary>
        /// Длина вектора.
        /// </summary>
        public double Length() => Math.Sqrt(this.X * this.X + this.Y * this.Y + this.Z * this.Z);
    }
}

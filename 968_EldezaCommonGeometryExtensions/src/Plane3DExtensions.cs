using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.Common.Geometry.Extensions;

/// <summary>
/// Плоскость по трём точкам и пересечение плоскости с лучом.
/// </summary>
public static class Plane3DExtensions
{
    extension(Plane3D)
    {
        /// <summary>
        /// Плоскость через три точки с началом в первой; нормаль — (second - first) × (third - first), нормированная,
        /// так что при взгляде с её конца точки идут против часовой стрелки. Точки на одной прямой плоскости не дают.
        /// </summary>
        public static bool TryCreate(in Position3D first, in Position3D second, in Position3D third, out Plane3D plane)
        {
            var normal = ToVector(second, first).CrossProduct(ToVector(third, first));
            if (normal.Length().EqualsWithEpsilon(0, DoubleExtensions.DefaultEpsilon))
            {
                plane = default;
                return false;
            }

            plane = new Plane3D(first, normal.Normalize());
            return true;
        }
    }

    extension(Plane3D plane)
    {
        /// <summary>
        /// Параметр точки, в которой луч (или его продолжение назад) пересекает плоскость: положительный — впереди
        /// начала луча, отрицательный — позади. Луч, параллельный плоскости, её не пересекает.
        /// </summary>
        public bool Raycast(Ray ray, out Meter distance)
        {
            var denominator = plane.Normal.DotProduct(ray.Direction);
            if (denominator.EqualsWithEpsilon(0, DoubleExtensions.DefaultEpsilon))
            {
                distance = Meter.Zero;
                return false;
            }

            distance = ValueObjectsAccess.Meter.FromMeter(plane.Normal.DotProduct(ToVector(plane.Origin, ray.Origin)) / denominator);
            return true;
        }
    }

    private static Vector3 ToVector(in Position3D to, in Position3D from) => new(
        ValueObjectsAccess.Meter.ValueInMeter(to.X - from.X),
        ValueObjectsAccess.Meter.ValueInMeter(to.Y - from.Y),
        ValueObjectsAccess.Meter.ValueInMeter(to.Z - from.Z));
}

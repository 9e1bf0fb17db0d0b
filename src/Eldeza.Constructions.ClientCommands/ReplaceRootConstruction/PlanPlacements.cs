using System;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
    /// <summary>
    /// Поворот корня в плане как угол оси X матрицы преобразования вокруг вертикальной оси.
    /// </summary>
    internal static class PlanPlacements
    {
        private const double FullTurnInDegrees = 360.0;

        /// <summary>
        /// Угол поворота корня в плоскости вокруг вертикальной оси, нормированный
        /// к диапазону [0, 360).
        /// </summary>
        internal static double GetRotationInDegrees(TransformationMatrix placement)
        {
            Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));

            // Only the X and Y parts of the X axis are used, so any tilt out of the plan plane is
            // ignored.
            Vector3 baseX = placement.XAxis;

            // Atan2 returns -180 to 180. For example, an axis of (0, -1) gives -90, which becomes
            // 270.
            return NormalizeDegrees(Math.Atan2(baseX.Y, baseX.X) * 180.0 / Math.PI);
        }

        /// <summary>
        /// Приводит показатель угла к диапазону [0, 360).
        /// </summary>
        internal static double NormalizeDegrees(double degrees)
        {
            // In C# the remainder keeps the sign of the dividend: -30 % 360 is -30, which then
            // becomes 330.
            double normalized = degrees % FullTurnInDegrees;

            if (normalized < 0.0)
            {
                normalized += FullTurnInDegrees;
            }

            return normalized;
        }

        /// <summary>
        /// Собирает положение корня из координат в метрах и угла поворота вокруг вертикальной оси.
        /// </summary>
        internal static TransformationMatrix Create(Meter x, Meter y, Meter z, double rotationInDegrees)
        {
            double radians = rotationInDegrees * Math.PI / 180.0;
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);
            Position3D translation = new Position3D(x, y, z);
            Vector3 baseX = new Vector3(cos, sin, 0.0);
            Vector3 baseY = new Vector3(-sin, cos, 0.0);
            Vector3 baseZ = Vector3.ZAxis;

            // The Z axis stays vertical, so this matrix holds only a rotation in plan plus a
            // translation.
            return new TransformationMatrix(ref translation, ref baseX, ref baseY, ref baseZ);
        }
    }
}

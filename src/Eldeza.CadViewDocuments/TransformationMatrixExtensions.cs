/*
 * Returns the vector part of the quaternion for a rotation matrix, which for a pure rotation is
 * the axis scaled by sin(angle/2) rather than a unit vector.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments
{
    internal static class TransformationMatrixExtensions
    {
        internal static Vector3 GetRotationAxis(this in TransformationMatrixStruct matrix)
        {
            var trace = matrix.XAxis().X + matrix.YAxis().Y + matrix.ZAxis().Z;
            // Example: identity gives trace 3, factor 0.5/2 = 0.25, and all differences are zero,
            // so the result is (0,0,0).
            if (trace > 0)
            {
                var factor = 0.5 / Math.Sqrt(trace + 1.0);
                return new Vector3(
                    (matrix.YAxis().Z - matrix.ZAxis().Y) * factor,
                    (matrix.ZAxis().X - matrix.XAxis().Z) * factor,
                    (matrix.XAxis().Y - matrix.YAxis().X) * factor);
            }

            // When the trace is not positive, the branch uses the largest diagonal entry, which
            // keeps the square root away from zero. Example: 180° about X has diagonal (1,-1,-1),
            // so eps = 2 and the result is (1,0,0).
            if (matrix.XAxis().X >= matrix.YAxis().Y && matrix.XAxis().X >= matrix.ZAxis().Z)
            {
                var eps = Math.Sqrt(1.0 + matrix.XAxis().X - matrix.YAxis().Y - matrix.ZAxis().Z);
                var eps05 = 0.5 / eps;
                return new Vector3(
                    0.5 * eps,
                    (matrix.XAxis().Y + matrix.YAxis().X) * eps05,
                    (matrix.XAxis().Z + matrix.ZAxis().X) * eps05);
            }

            if (matrix.YAxis().Y > matrix.ZAxis().Z)
            {
                var eps = Math.Sqrt(1.0 + matrix.YAxis().Y - matrix.XAxis().X - matrix.ZAxis().Z);
                var eps05 = 0.5 / eps;
                return new Vector3(
                    (matrix.YAxis().X + matrix.XAxis().Y) * eps05,
                    0.5 * eps,
                    (matrix.ZAxis().Y + matrix.YAxis().Z) * eps05);
            }

            var eps1 = Math.Sqrt(1.0 + matrix.ZAxis().Z - matrix.XAxis().X - matrix.YAxis().Y);
            var eps0 = 0.5 / eps1;
            return new Vector3(
                (matrix.ZAxis().X + matrix.XAxis().Z) * eps0,
                (matrix.ZAxis().Y + matrix.YAxis().Z) * eps0,
                0.5 * eps1);
        }
    }
}

using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// A straight axis's direction and end, read from its interpolation points.
/// </summary>
internal static class LinearAxisExtensions
{
    extension(IAxis axis)
    {
        /// <summary>
        /// The unit direction from the axis's first interpolation point to its last; zero for an
        /// axis of fewer than two distinct points.
        /// </summary>
        public Vector3 Direction => axis.InterpolationPoints.Count < 2
            ? Vector3.Zero
            : (axis.InterpolationPoints[^1] - axis.InterpolationPoints[0]).Normalize(ZeroVectorStrategy.DoNothing);

        /// <summary>
        /// The axis's last interpolation point; the origin for an axis without points.
        /// </summary>
        public Position3D EndVertex => axis.InterpolationPoints.Count == 0 ? Position3D.Zero : axis.InterpolationPoints[^1];
    }
}

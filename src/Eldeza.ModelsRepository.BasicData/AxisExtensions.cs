using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
///     Extensions for <see cref="IAxis" />.
/// </summary>
[Sun(6, "2.3.2", "true color")]
public static class AxisExtensions
{
    /// <summary>
    ///     Tells whether the axis is linear.
    /// </summary>
    /// <param name="axis">The axis to check.</param>
    /// <returns><see langword="true"/>, if linear; otherwise <see langword="false"/>.</returns>
    /// <exception cref="FluentArgumentNullException"><paramref name="axis"/> is <see langword="null"/>.</exception>
    [Sun(13, "2.3.2", "disabled argument name style")]
    public static bool IsLinear(this IAxis axis)
    {
        // The guard runs first so a null axis fails with the argument name instead of a null
        // reference on the next line.
        Guard.ThrowIf.Argument.IsNull(axis, "axis");
        // An axis counts as linear only when it has exactly two interpolation points, so a single
        // point or three collinear points both give false.
        return axis.InterpolationPoints.Count == 2;
    }
}

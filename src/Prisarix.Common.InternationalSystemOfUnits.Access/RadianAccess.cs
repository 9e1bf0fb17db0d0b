/*
 * Angles are stored in radians; FromDegree multiplies by π/180, so 180 degrees becomes Math.PI.
 */
using JetBrains.Annotations;

namespace Prisarix.Common.InternationalSystemOfUnits.Access;

/// <summary>
/// Angles as numbers.
/// </summary>
[PublicAPI]
public sealed class RadianAccess
{
    public double ValueInRadian(Radian radian) => radian.Value;

    public Radian FromRadian(double value) => new(value);

    public Radian FromDegree(double value) => new(value * Math.PI / 180d);
}

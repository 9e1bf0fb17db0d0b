using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Приведение <see cref="Angle"/> к главному значению.
/// </summary>
public static class AngleExtensions
{
    /// <summary>
    /// Главное значение угла по стратегии <paramref name="strategy"/>.
    /// </summary>
    public static PrincipalAngle ToPrincipalAngle(this Angle angle, AngleConversionStrategy strategy)
    {
        if (strategy != AngleConversionStrategy.Trim)
        {
            throw new ArgumentOutOfRangeException(nameof(strategy), strategy, null);
        }

        double trimmed = Math.IEEERemainder(angle.Radians, Radian.TwoPi.Value);
        return PrincipalAngle.CreateOrThrow(new Radian(trimmed <= -Radian.Pi.Value ? trimmed + Radian.TwoPi.Value : trimmed));
    }
}

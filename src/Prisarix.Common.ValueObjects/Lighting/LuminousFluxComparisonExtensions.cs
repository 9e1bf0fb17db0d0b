using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Lighting;

/// <summary>
/// Сравнение <see cref="LuminousFlux"/> с допуском.
/// </summary>
public static class LuminousFluxComparisonExtensions
{
    extension(LuminousFlux luminousFlux)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Lumen.Epsilon"/>.
        /// </summary>
        public static Lumen Epsilon => Lumen.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(LuminousFlux other, Lumen epsilon) => luminousFlux.Lumen.GreaterThan(other.Lumen, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this LuminousFlux luminousFlux, LuminousFlux other, Lumen epsilon) => luminousFlux.Lumen.Equals(other.Lumen, epsilon);
}

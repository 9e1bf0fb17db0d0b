/*
 * Estimates the local resistance coefficient of a rectangular duct bend. It multiplies three
 * empirical factors, for the turn angle, the relative rounding radius and the height-to-width
 * profile, then adds a friction term along the bend. The equivalent diameter taken from width and
 * height goes to the supplied IAirParametersCalculator, which looks up a friction coefficient with
 * a fixed 1.5 mm roughness. If that lookup fails, the whole result is 0. All helpers are static
 * and share no state.
 */
using Eldeza.HVAC.Calculations;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Ventilation.ResistanceCoefficientCalculators;

internal static class BendResistanceCoefficientCalculator
{
    internal static double Calculate(
        IAirParametersCalculator parametersCalculator,
        VentilationSegmentParameters parameters,
        Angle angle,
        Length roundingRadius,
        Length width,
        Length height)
    {
        ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        ThrowIf.Argument.IsNull(parametersCalculator, nameof(parametersCalculator));
        ThrowIf.Argument.IsNull(height, nameof(height));
        ThrowIf.Argument.IsNull(width, nameof(width));
        ThrowIf.Argument.IsNull(roundingRadius, nameof(roundingRadius));

        var equivalentDiameter = GetEquivalentDiameter(width, height);


        if (!parametersCalculator.TryCalculateFrictionCoefficient(
                Length.CreateOrThrow(Meter.FromMillimeter(1.5)),
                equivalentDiameter,
                parameters.AirSpeed,
                parameters.AirTemperature,
                out var frictionCoefficient))
        {
            // When no friction coefficient can be found, the result is 0 and the shape factors are
            // not used.
            return 0d;
        }

        // The friction term is 0.0175 × angle in degrees × λ × R / d. For 90°, λ = 0.02, R = 0.2 m
        // and d ≈ 0.267 m it gives about 0.024.
        var resistanceCoefficientOfRoughness =
            0.0175
            * Radian.ValueInDegree(angle.Radian)
            * frictionCoefficient
            * roundingRadius
            / equivalentDiameter.Meter;

        return CalculateAngleRatio(angle) * CalculateRoundingRadiusRatio(roundingRadius, width) *
               CalculateProfileRatio(height, width) + resistanceCoefficientOfRoughness;
    }

    /// <summary>
    /// The angle factor is 0.9·sin α up to 70°, sin α up to 100°, and 0.7 + 0.35·α/90° above that.
    /// So 90° gives 1 and 120° gives about 1.17.
    /// </summary>
    private static double CalculateAngleRatio(Angle angle)
    {
        var bigAngle = new Angle(Radian.FromDegree(70));
        var middleAngle = new Angle(Radian.FromDegree(100));
        if (angle.LessThanOrEqual(bigAngle, Angle.Epsilon))
        {
            return 0.9 * Angle.Sin(angle);
        }
        else if (angle.LessThanOrEqual(middleAngle, Angle.Epsilon))
        {
            return Angle.Sin(angle);
        }
        else
        {
            return 0.7 + 0.35 * angle / Angle.HalfPi;
        }
    }

    /// <summary>
    /// Both exponents give 0.21 at r/b = 1, so the factor is continuous there. r/b = 0.5 gives
    /// about 1.19 and r/b = 2 gives about 0.15, so tighter bends weigh more.
    /// </summary>
    private static double CalculateRoundingRadiusRatio(Length roundingRadius, Length width)
    {
        var relativeRadius = roundingRadius / width;
        var exponent = ((double)relativeRadius <= 1) ? -2.5 : -0.5;
        return 0.21 * System.Math.Pow((double)relativeRadius, exponent);
    }

    /// <summary>
    /// The profile factor depends on h/b. A square section (ratio 1) gives 0.975, and ratios above
    /// 4 use the second formula.
    /// </summary>
    private static double CalculateProfileRatio(Length height, Length width)
    {
        var heightWidthRatio = height / width;
        if ((double)heightWidthRatio <= 4)
        {
            return 0.85 + 0.125 / (double)heightWidthRatio;
        }
        else
        {
            return 1.115 - 0.84 / (double)heightWidthRatio;
        }
    }

    /// <summary>
    /// The hydraulic diameter is 2wh/(w+h), so 0.4 m by 0.2 m gives about 0.267 m.
    /// </summary>
    private static Length GetEquivalentDiameter(Length width, Length height)
    {
        return Length.CreateOrThrow(width * height * 2 / (width + height).Meter);
    }
}

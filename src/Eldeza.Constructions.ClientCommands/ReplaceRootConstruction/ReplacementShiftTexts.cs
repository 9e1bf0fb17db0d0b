using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction;

/// <summary>
/// Contains service methods working with placements representing names of shifts and turns required to bring a construction to its pair.
/// </summary>
internal static class ReplacementShiftTexts
{
    [Localizable(false)]
    private const string PartsSeparator = ", ";
    private const int TurnDecimals = 2;

    [Localizable(false)]
    private const string TurnFormat = "0.##";

    /// <summary>
    /// Tries to describe what shift or turn is required to bring a construction placed by the first placement to the pair placed by the second one.
    /// </summary>
    /// <remarks>
    /// Returns <paramref name="shift"/> as the joined parts: the vertical shift, the shift in plan and the turn
    /// between the placements, each present only if it is noticeable.
    /// <para>
    /// Returns false if the placements are already aligned.
    /// </para>
    /// </remarks>
    internal static bool TryDescribe(
        TransformationMatrix placement,
        TransformationMatrix pairPlacement,
        [NotNullWhen(true)] out string? shift
        )
    {
        Guard.ThrowIf.Argument.IsNull(placement);
        Guard.ThrowIf.Argument.IsNull(pairPlacement);

        if (ConstructionPlacements.AlignsWith(placement, pairPlacement))
        {
            shift = null;
            return false;
        }

        var origin = placement.Translation;
        var pairOrigin = pairPlacement.Translation;
        var parts = new List<string>(3);

        var verticalDifference = ValueObjectsAccess.Meter.ValueInMillimeter(pairOrigin.Z) - ValueObjectsAccess.Meter.ValueInMillimeter(origin.Z);
        // The sign is taken before the absolute value: a positive difference means the pair lies
        // higher; the distance text is added only when the formatter finds it noticeable.
        if (PlacementChangeTexts.TryFormatMillimeters(Math.Abs(verticalDifference), out var verticalDistanceText))
        {
            var verticalPattern = verticalDifference > 0d
                ? Strings.ReplaceRootShiftHigher
                : Strings.ReplaceRootShiftLower;

            parts.Add(string.Format(CultureInfo.CurrentCulture, verticalPattern, verticalDistanceText));
        }

        // The plan shift ignores Z, so a purely vertical move adds no plan part.
        var planDistance = GetPlanDistanceInMillimeters(origin, pairOrigin);
        if (PlacementChangeTexts.TryFormatMillimeters(planDistance, out var planDistanceText))
            parts.Add(string.Format(CultureInfo.CurrentCulture, Strings.ReplaceRootShiftInPlan, planDistanceText));

        if (PlacementChangeTexts.IsTurned(placement, pairPlacement))
        {
            var turn = DescribeTurn(placement, pairPlacement);
            parts.Add(turn);
        }

        // AlignsWith returned false, so at least one of the shift or turn checks is expected to
        // report a difference.
        Guard.ThrowIf.Invariant.Failed(parts.Count > 0, "Misaligned placements differ by a named shift or turn");

        shift = string.Join(PartsSeparator, parts);
        return true;
    }

    /// <summary>
    /// Gets the distance in millimeters in plan between the two placement origins.
    /// </summary>
    internal static double GetPlanDistanceInMillimeters(Position3D origin, Position3D otherOrigin)
    {
        var dx = ValueObjectsAccess.Meter.ValueInMillimeter(otherOrigin.X) - ValueObjectsAccess.Meter.ValueInMillimeter(origin.X);
        var dy = ValueObjectsAccess.Meter.ValueInMillimeter(otherOrigin.Y) - ValueObjectsAccess.Meter.ValueInMillimeter(origin.Y);
        // Example: dx 3000 mm and dy 4000 mm give a plan distance of 5000 mm.
        return Math.Sqrt((dx * dx) + (dy * dy));
    }

    /// <summary>
    /// Converts the value to millimeters rounded to whole numbers.
    /// </summary>
    internal static double RoundMillimeters(Meter value)
    {
        return Math.Round(ValueObjectsAccess.Meter.ValueInMillimeter(value), MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Normalizes the angle to the <c>0...360</c> range and rounds it to whole numbers.
    /// </summary>
    internal static double RoundDegrees(double degrees)
    {
        // Normalizing again after rounding maps a value rounded up to 360 back to 0, e.g. 359.6
        // becomes 360 and then 0.
        return PlanPlacements.NormalizeDegrees(Math.Round(PlanPlacements.NormalizeDegrees(degrees), MidpointRounding.AwayFromZero));
    }

    [Localizable(false)]
    internal static string FormatMillimeters(double millimeters)
    {
        return millimeters.ToString("N0", CultureInfo.CurrentCulture);
    }

    [Localizable(false)]
    internal static string FormatDegrees(double degrees)
    {
        return degrees.ToString("0.#", CultureInfo.CurrentCulture);
    }

    private static string DescribeTurn(TransformationMatrix placement, TransformationMatrix pairPlacement)
    {
        var angle = PlanPlacements.GetRotationInDegrees(pairPlacement) - PlanPlacements.GetRotationInDegrees(placement);
        // Rounding to two decimals can turn a tiny angle such as 359.999 into 360, which the outer
        // normalization brings back to 0.
        var rounded = PlanPlacements.NormalizeDegrees(Math.Round(PlanPlacements.NormalizeDegrees(angle), TurnDecimals, MidpointRounding.AwayFromZero));

        // IsTurned reported a change but the plan angle rounds to zero, so the difference is
        // described as a tilt rather than a turn.
        if (rounded == 0d)
            return Strings.ReplaceRootShiftTilted;

        var angleText = rounded.ToString(TurnFormat, CultureInfo.CurrentCulture);
        return string.Format(CultureInfo.CurrentCulture, Strings.ReplaceRootShiftTurned, angleText);
    }
}

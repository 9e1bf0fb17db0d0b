/*
 * Formats plan coordinates in meters and tests whether a plan point lies within the 1 mm position
 * tolerance of the origin, using the tolerance from PlacementComparison.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using System;
using System.Globalization;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

public static class PlanCoordinates
{
    [System.ComponentModel.Localizable(false)]
    public static string Format(Meter coordinate)
    {
        // Three decimals, with a typographic minus in the negative section; a negative value that
        // rounds to zero uses the third section, so it shows 0.000 without a sign.
        return ValueObjectsAccess.Meter.ValueInMeter(coordinate).ToString("0.000;−0.000;0.000",
                                                                          CultureInfo.CurrentCulture);
    }

    public static bool IsAtOrigin(Meter x, Meter y)
    {
        // Compared as squares against the squared tolerance, so the point counts as at the origin
        // within a 1 mm radius.
        return Math.Pow(ValueObjectsAccess.Meter.ValueInMeter(x), 2.0)
               + Math.Pow(ValueObjectsAccess.Meter.ValueInMeter(y), 2.0)
               <= PlacementComparison.PositionToleranceInMeters * PlacementComparison.PositionToleranceInMeters;
    }
}

/*
 * Compares placement matrices with fixed tolerances: 1 mm for the translation, and for the axes a
 * chord length derived from a 0.01° rotation. Coincide is the tolerant equality test. Compare is
 * an exact lexicographic order over the translation in meters, then the X, Y and Z axes, so two
 * placements that coincide can still compare as unequal. The plan-distance methods measure the
 * offset at right angles to the first placement's Z axis. PlacementParts and PlanCoordinates read
 * the tolerances exposed here.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

internal static class PlacementComparison
{
    private static readonly Prisarix.Common.InternationalSystemOfUnits.Meter PositionTolerance
        = ValueObjectsAccess.Meter.FromMillimeter(1.0);

    /// <summary>
    /// Plain meters, so callers can compare raw doubles without converting the Meter each time.
    /// </summary>
    internal static readonly double PositionToleranceInMeters = ValueObjectsAccess.Meter.ValueInMeter(PositionTolerance);

    private const double RotationToleranceInDegrees = 0.01;

    /// <summary>
    /// For unit vectors an angle θ apart, the chord between their tips is 2·sin(θ/2); 0.01° gives
    /// about 1.745e-4. This makes a tolerance on the vector difference equivalent to a rotation
    /// limit.
    /// </summary>
    internal static readonly double AxisTolerance
        = 2.0 * Math.Sin(0.5 * RotationToleranceInDegrees * Math.PI / 180.0);

    internal static bool Coincide(TransformationMatrix placement, TransformationMatrix otherPlacement)
    {
        Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));
        Guard.ThrowIf.Argument.IsNull(otherPlacement, nameof(otherPlacement));

        // The translation is checked first, so the three axis comparisons run only for placements
        // at the same point.
        return placement.Translation.Equals(otherPlacement.Translation, PositionTolerance)
               && HaveSameOrientation(placement, otherPlacement);
    }

    internal static int Compare(TransformationMatrix placement, TransformationMatrix otherPlacement)
    {
        Guard.ThrowIf.Argument.IsNull(placement, nameof(placement));
        Guard.ThrowIf.Argument.IsNull(otherPlacement, nameof(otherPlacement));

        // Tuple CompareTo orders x, then y, then z, without tolerance, giving a total order for
        // sorting rather than a grouping.
        int positionComparison = ComparePositions(placement.Translation, otherPlacement.Translation);
        if (positionComparison != 0)
        {
            return positionComparison;
        }
        int xAxisComparison = CompareVectors(placement.XAxis(), otherPlacement.XAxis());
        if (xAxisComparison != 0)
        {
            return xAxisComparison;
        }
        int yAxisComparison = CompareVectors(placement.YAxis(), otherPlacement.YAxis());
        // The Z axis decides only when the translation and the X and Y axes are all exactly equal.
        return yAxisComparison == 0
            ? CompareVectors(placement.ZAxis(), otherPlacement.ZAxis())
            : yAxisComparison;
    }

    private static bool HaveSameOrientation(TransformationMatrix placement, TransformationMatrix otherPlacement)
    {
        return placement.XAxis().Equals(otherPlacement.XAxis(), AxisTolerance)
               && placement.YAxis().Equals(otherPlacement.YAxis(), AxisTolerance)
               && placement.ZAxis().Equals(otherPlacement.ZAxis(), AxisTolerance);
    }

    internal static bool StartAtDifferentPointsInPlan(TransformationMatrix levelPlacement,
                                                      TransformationMatrix otherPlacement)
    {
        Guard.ThrowIf.Argument.IsNull(levelPlacement, nameof(levelPlacement));
        Guard.ThrowIf.Argument.IsNull(otherPlacement, nameof(otherPlacement));

        // The squared distance is compared against the squared tolerance (1e-6 m²), which avoids a
        // square root.
        return SquaredDistanceInPlanInSquareMeters(levelPlacement, otherPlacement)
               > PositionToleranceInMeters * PositionToleranceInMeters;
    }

    internal static double SquaredDistanceInPlanInSquareMeters(TransformationMatrix levelPlacement,
                                                               TransformationMatrix otherPlacement)
    {
        Guard.ThrowIf.Argument.IsNull(levelPlacement, nameof(levelPlacement));
        Guard.ThrowIf.Argument.IsNull(otherPlacement, nameof(otherPlacement));

        var position = levelPlacement.Translation;
        var otherPosition = otherPlacement.Translation;
        // The plane is the one at right angles to the first argument's Z axis, so the two
        // arguments are not interchangeable.
        var planNormal = levelPlacement.ZAxis();

        double dx = ValueObjectsAccess.Meter.ValueInMeter(otherPosition.X)
                    - ValueObjectsAccess.Meter.ValueInMeter(position.X);
        double dy = ValueObjectsAccess.Meter.ValueInMeter(otherPosition.Y)
                    - ValueObjectsAccess.Meter.ValueInMeter(position.Y);
        double dz = ValueObjectsAccess.Meter.ValueInMeter(otherPosition.Z)
                    - ValueObjectsAccess.Meter.ValueInMeter(position.Z);
        // The distance along the normal; subtracting its square from |d|² leaves the squared
        // in-plan distance when the normal has unit length. Example: d = (3, 4, 5) m with normal
        // (0, 0, 1) gives 50 − 25 = 25 m², a 5 m offset in plan.
        double dotProduct = dx * planNormal.X + dy * planNormal.Y + dz * planNormal.Z;
        return dx * dx + dy * dy + dz * dz - dotProduct * dotProduct;
    }

    private static int ComparePositions(Position3D position, Position3D otherPosition)
    {
        var coordinates = (ValueObjectsAccess.Meter.ValueInMeter(position.X),
                           ValueObjectsAccess.Meter.ValueInMeter(position.Y),
                           ValueObjectsAccess.Meter.ValueInMeter(position.Z));
        var otherCoordinates = (ValueObjectsAccess.Meter.ValueInMeter(otherPosition.X),
                                ValueObjectsAccess.Meter.ValueInMeter(otherPosition.Y),
                                ValueObjectsAccess.Meter.ValueInMeter(otherPosition.Z));
        return coordinates.CompareTo(otherCoordinates);
    }

    internal static int CompareVectors(Vector3 vector, Vector3 otherVector)
    {
        var coordinates = (vector.X, vector.Y, vector.Z);
        var otherCoordinates = (otherVector.X, otherVector.Y, otherVector.Z);
        return coordinates.CompareTo(otherCoordinates);
    }
}

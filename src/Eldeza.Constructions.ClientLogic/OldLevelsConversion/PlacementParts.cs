/*
 * Groups placements into parts by treating each one as a 12-number point: translation in meters,
 * then the X, Y and Z axes. Split keeps a stack of ranges over one shared index permutation. A
 * range whose spread fits within the tolerances becomes a coinciding part. Otherwise TrySplit
 * sorts the range on one dimension after another and cuts it wherever neighbours are more than
 * twice the tolerance apart, pushing the pieces back on the stack. A range that no dimension can
 * cut becomes a non-coinciding part. Parts keep views into the permutation, and ranges are
 * disjoint, so later sorting never disturbs a part already emitted.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;

namespace Eldeza.Constructions.ClientLogic.OldLevelsConversion;

internal static class PlacementParts
{
    private const int DimensionCount = 12;
    private const int VectorDimensionCount = 3;

    /// <summary>
    /// The spread limit is kept just under the comparison tolerance, so a group marked as
    /// coinciding stays within it despite rounding.
    /// </summary>
    private const double CompactShare = 0.999;

    /// <summary>
    /// A cut needs a gap of twice the tolerance, so values that are merely near the tolerance stay
    /// together.
    /// </summary>
    private const double GapFactor = 2.0;

    internal static List<Part> Split(ReadOnlyList<TransformationMatrix> placements)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(placements.IsValid, nameof(placements));

        var parts = new List<Part>();
        if (placements.Count == 0)
        {
            return parts;
        }

        double[] coordinates = CollectCoordinates(placements);
        // Permutation of placement indices; sorting rearranges it in place and every Part reads
        // its indices from it.
        var order = new int[placements.Count];
        for (int i = 0; i < order.Length; i++)
        {
            order[i] = i;
        }
        // Scratch sort keys shared by all TrySplit calls, laid out by the same positions as the
        // order array.
        var keys = new double[placements.Count];
        var ranges = new Stack<(int Start, int Count)>();
        ranges.Push((0, placements.Count));
        while (ranges.Count > 0)
        {
            (int start, int count) = ranges.Pop();
            // A single placement is trivially coinciding; checking it first also ends the loop,
            // because every split yields non-empty, strictly smaller ranges.
            if (count == 1 || HasSpreadWithinTolerance(coordinates, order, start, count))
            {
                parts.Add(new Part(order, start, count, allCoincide: true));
            }
            else if (!TrySplit(coordinates, order, keys, start, count, ranges))
            {
                parts.Add(new Part(order, start, count, allCoincide: false));
            }
        }
        return parts;
    }

    private static double[] CollectCoordinates(ReadOnlyList<TransformationMatrix> placements)
    {
        // Flat layout, 12 doubles per placement: offsets 0–2 translation, 3–5 X axis, 6–8 Y axis,
        // 9–11 Z axis.
        var coordinates = new double[placements.Count * DimensionCount];
        for (int i = 0; i < placements.Count; i++)
        {
            TransformationMatrix placement = placements[i];
            int offset = i * DimensionCount;
            coordinates[offset] = ValueObjectsAccess.Meter.ValueInMeter(placement.Translation.X);
            coordinates[offset + 1] = ValueObjectsAccess.Meter.ValueInMeter(placement.Translation.Y);
            coordinates[offset + 2] = ValueObjectsAccess.Meter.ValueInMeter(placement.Translation.Z);
            WriteVector(coordinates, offset + 3, placement.XAxis());
            WriteVector(coordinates, offset + 6, placement.YAxis());
            WriteVector(coordinates, offset + 9, placement.ZAxis());
        }
        return coordinates;
    }

    private static void WriteVector(double[] coordinates, int offset, Vector3 vector)
    {
        coordinates[offset] = vector.X;
        coordinates[offset + 1] = vector.Y;
        coordinates[offset + 2] = vector.Z;
    }

    private static bool HasSpreadWithinTolerance(double[] coordinates, int[] order, int start, int count)
    {
        double positionTolerance = CompactShare * PlacementComparison.PositionToleranceInMeters;
        double axisTolerance = CompactShare * PlacementComparison.AxisTolerance;
        // Offset 0 is the translation, measured against the position tolerance; offsets 3, 6 and 9
        // are the axes, measured against the axis tolerance.
        return MeasureSpread(coordinates, order, start, count, 0) <= positionTolerance
               && MeasureSpread(coordinates, order, start, count, 3) <= axisTolerance
               && MeasureSpread(coordinates, order, start, count, 6) <= axisTolerance
               && MeasureSpread(coordinates, order, start, count, 9) <= axisTolerance;
    }

    /// <summary>
    /// Returns the diagonal of the bounding box of three consecutive coordinates over the range.
    /// Any two members lie at most this far apart in Euclidean terms, so a diagonal under the
    /// tolerance bounds every pair.
    /// </summary>
    private static double MeasureSpread(double[] coordinates, int[] order, int start, int count, int firstDimension)
    {
        double squaredSpread = 0.0;
        for (int dimension = firstDimension; dimension < firstDimension + VectorDimensionCount; dimension++)
        {
            double minimum = double.MaxValue;
            double maximum = double.MinValue;
            for (int i = start; i < start + count; i++)
            {
                double coordinate = coordinates[order[i] * DimensionCount + dimension];
                minimum = Math.Min(minimum, coordinate);
                maximum = Math.Max(maximum, coordinate);
            }
            squaredSpread += (maximum - minimum) * (maximum - minimum);
        }
        return Math.Sqrt(squaredSpread);
    }

    private static bool TrySplit(double[] coordinates, int[] order, double[] keys, int start, int count,
                                 Stack<(int Start, int Count)> ranges)
    {
        for (int dimension = 0; dimension < DimensionCount; dimension++)
        {
            // Translation dimensions use the meter tolerance; the nine axis components use the
            // angular chord tolerance.
            double tolerance = dimension < VectorDimensionCount
                ? PlacementComparison.PositionToleranceInMeters
                : PlacementComparison.AxisTolerance;
            double gapThreshold = GapFactor * tolerance;
            for (int i = start; i < start + count; i++)
            {
                keys[i] = coordinates[order[i] * DimensionCount + dimension];
            }
            // Sorts the keys and moves the order entries with them, affecting only this range.
            Array.Sort(keys, order, start, count);
            int partStart = start;
            for (int i = start + 1; i < start + count; i++)
            {
                // Example with positions 0, 0.0015 and 0.010 m and a threshold of 0.002 m: the
                // first gap stays, the second cuts, giving ranges of 2 and 1.
                if (keys[i] - keys[i - 1] > gapThreshold)
                {
                    ranges.Push((partStart, i - partStart));
                    partStart = i;
                }
            }
            // No cut on this dimension means the order was only reshuffled, which does no harm;
            // the next dimension sorts it again.
            if (partStart != start)
            {
                ranges.Push((partStart, start + count - partStart));
                return true;
            }
        }
        return false;
    }

    internal sealed class Part
    {
        internal Part(int[] order, int start, int count, bool allCoincide)
        {
            Guard.ThrowIf.Argument.IsNull(order, nameof(order));

            // The segment views the shared order array directly, relying on Split never sorting
            // this range again.
            PlacementIndices = new ArraySegment<int>(order, start, count);
            AllCoincide = allCoincide;
        }

        internal ArraySegment<int> PlacementIndices { get; }

        internal bool AllCoincide { get; }
    }
}

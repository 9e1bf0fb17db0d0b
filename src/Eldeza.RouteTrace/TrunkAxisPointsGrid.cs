/*
 * Stores the connection points of trunk axes in pooled buffers and reports, per trunk, whether
 * another point lies on its axis. The constructor adds each axis begin point, and its end point
 * when that is a different object. MarkTrunksWithOtherPointOnAxis groups trunks by major direction
 * coordinate and quantized slopes, then handles one contiguous group at a time. Cell lookups reuse
 * the shared _candidates buffer. The pooled arrays are held until Dispose returns them once.
 */
using System.Buffers;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

internal sealed partial class TrunkAxisPointsGrid : IDisposable
{
    // Length in meter
    static readonly double AxisCoincidenceDistance = ValueObjectsAccess.Meter.ValueInMeter(Trunk.AxisCoincidenceDistance);

    /// <summary>
    /// Cell width for quantizing slope values; trunks whose two slopes land in the same cells on
    /// the same major coordinate share a group.
    /// </summary>
    const double SlopeGroupCellSize = 0.001;

    const double InterceptSafetyFactor = 1.5;

    const double LateralFactor = 2.1;
    const double InterceptCellFactor = 2.0;

    const double RoundingMargin = 1e-9;

    readonly ConnectionPointsBounds _bounds;
    readonly ConnectionPointInstance[] _points;
    /// <summary>
    /// Holds three entries per point, in the order points were added, with values from
    /// _bounds.GetCoordinate; point n uses indexes 3n to 3n+2.
    /// </summary>
    readonly double[] _coordinates;
    readonly CellChains<(int, int)> _pointsByCell;
    readonly int[] _candidates;
    int _pointsCount;
    bool _disposed;

    public TrunkAxisPointsGrid(in ConnectionPointsBounds bounds, IReadOnlyList<ConnectionPointsAxes.AxisDataHolder> axes)
    {
        Guard.ThrowIf.Argument.IsNull(axes);

        _bounds = bounds;

        // Each axis adds at most two points, so this caps _pointsCount; the minimum of one keeps
        // the rent size positive when the list is empty.
        int maximumPointsCount = Math.Max(2 * axes.Count, 1);

        _points = ArrayPool<ConnectionPointInstance>.Shared.Rent(maximumPointsCount);
        _coordinates = ArrayPool<double>.Shared.Rent(3 * maximumPointsCount);

        foreach (ConnectionPointsAxes.AxisDataHolder bp in axes)
        {
            AddPoint(bp.Begin);

            // When End is the same object as Begin, only one point is stored for that axis.
            if (!ReferenceEquals(bp.End, bp.Begin))
            {
                AddPoint(bp.End);
            }
        }

        _pointsByCell = new CellChains<(int, int)>(_pointsCount);
        _candidates = ArrayPool<int>.Shared.Rent(maximumPointsCount);
    }

    public void MarkTrunksWithOtherPointOnAxis(IReadOnlyList<Trunk> trunks, Span<bool> hasOtherPointOnAxis)
    {
        Guard.ThrowIf.Argument.IsNull(trunks);

        TrunkGroupEntry[] groupBuffer = ArrayPool<TrunkGroupEntry>.Shared.Rent(Math.Max(trunks.Count, 1));

        try
        {
            Span<TrunkGroupEntry> groups = groupBuffer.AsSpan(0, trunks.Count);

            for (int i = 0; i < trunks.Count; i++)
            {
                ref TrunkGroupEntry group = ref groups[i];
                Trunk trunk = trunks[i];
                Vector3 bp = trunk.TrunkTo.Direction;

                group = CreateGroupEntry(in bp, i);
            }

            // Sorting by coordinate and then slope cells makes every group a contiguous run; the
            // trunk index tiebreak fixes the order within a run.
            groups.Sort();

            // groupEnd stops at the first entry that differs from groups[i] in coordinate or slope
            // cells. Example: entries with keys (0,3,4), (0,3,4), (0,3,5) yield a run of two, then
            // a run of one.
            for (int i = 0; i < groups.Length;)
            {
                int groupEnd = i + 1;

                while (groupEnd < groups.Length && groups[groupEnd].IsInSameGroup(groups[i]))
                {
                    groupEnd++;
                }

                MarkGroupTrunksWithOtherPointOnAxis(trunks, groups.Slice(i, groupEnd - i), hasOtherPointOnAxis);
                i = groupEnd;
            }
        }
        finally
        {
            ArrayPool<TrunkGroupEntry>.Shared.Return(groupBuffer);
        }
    }

    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        _disposed = true;

        _pointsByCell.Dispose();
        // The point array is cleared so the pool does not keep references to connection points;
        // the number arrays are returned as they are.
        ArrayPool<ConnectionPointInstance>.Shared.Return(_points, clearArray: true);
        ArrayPool<double>.Shared.Return(_coordinates);
        ArrayPool<int>.Shared.Return(_candidates);
    }

    static TrunkGroupEntry CreateGroupEntry(in Vector3 direction, int trunk)
    {
        int coordinate = LineProjection.GetMajorCoordinate(in direction);
        var (first, second) = LineProjection.GetSlopes(in direction, coordinate);

        return new TrunkGroupEntry(
            Coordinate: coordinate,
            SlopeFirst: LineProjection.GetCell(first, SlopeGroupCellSize),
            SlopeSecond: LineProjection.GetCell(second, SlopeGroupCellSize),
            Trunk: trunk);
    }

    readonly record struct TrunkGroupEntry(int Coordinate, int SlopeFirst, int SlopeSecond, int Trunk)
        : IComparable<TrunkGroupEntry>
    {
        public int CompareTo(TrunkGroupEntry other)
        {
            int result = Coordinate.CompareTo(other.Coordinate);

            if (result != 0)
            {
                return result;
            }

            result = SlopeFirst.CompareTo(other.SlopeFirst);

            if (result != 0)
            {
                return result;
            }

            result = SlopeSecond.CompareTo(other.SlopeSecond);

            return result != 0 ? result : Trunk.CompareTo(other.Trunk);
        }

        public bool IsInSameGroup(TrunkGroupEntry other) =>
            Coordinate == other.Coordinate &&
            SlopeFirst == other.SlopeFirst &&
            SlopeSecond == other.SlopeSecond;
    }

    void AddPoint(ConnectionPointInstance point)
    {
        Position3D position = point.Position;
        // Example: with two points already stored, the next point writes its coordinates at
        // indexes 6, 7 and 8. There is no capacity check, because the constructor's sizing leaves
        // room.
        int coordinateBase = 3 * _pointsCount;

        for (int coordinate = 0; coordinate < 3; coordinate++)
        {
            _coordinates[coordinateBase + coordinate] = _bounds.GetCoordinate(in position, coordinate);
        }

        _points[_pointsCount] = point;
        _pointsCount++;
    }

    bool HasPointInCells(Trunk trunk, (int First, int Last) firstCells, (int First, int Last) secondCells)
    {
        for (int first = firstCells.First; first <= firstCells.Last; first++)
        {
            for (int second = secondCells.First; second <= secondCells.Last; second++)
            {
                // The shared _candidates buffer is overwritten for each cell, and its values are
                // used as indexes into _points.
                int candidatesCount = _pointsByCell.CopyValuesTo((first, second), _candidates);

                for (int i = 0; i < candidatesCount; i++)
                {
                    if (trunk.IsOtherPointOnAxis(_points[_candidates[i]]))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    (double First, double Second) GetPointIntercept(int point, int coordinate, (double First, double Second) slopes)
    {
        var (firstCoordinate, secondCoordinate) = LineProjection.GetOtherCoordinates(coordinate);
        int coordinateBase = 3 * point;
        double coordinateValue = _coordinates[coordinateBase + coordinate];

        // The intercept is where a line with these slopes through the point reaches zero on the
        // major coordinate. Example: major value 2, other values 5 and 7, slopes (0.5, 1) give (5
        // - 1, 7 - 2) = (4, 5).
        return (
            _coordinates[coordinateBase + firstCoordinate] - coordinateValue * slopes.First,
            _coordinates[coordinateBase + secondCoordinate] - coordinateValue * slopes.Second);
    }
}

/*
 * Second stage of the Tk lookup: among rows of one nominal-diameter group, picks the
 * outer-diameter group nearest to the request and passes it to a HydraulicWallContainer.
 * Containers are cached per requested outer diameter.
 */
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Prisarix.WS.DbObjects;

public sealed class HydraulicOutContainer
{
    private readonly IReadOnlyList<DbPipeNominalHydraulicTkRow> _rows;
    /// <summary>
    /// Keyed by the requested outer diameter; the values are the wall-thickness containers.
    /// </summary>
    private readonly SortedList<double, HydraulicWallContainer> _suitableByWallCache = new(new DoubleEpsilonComparer());

    public HydraulicOutContainer(IReadOnlyList<DbPipeNominalHydraulicTkRow> rows)
    {
        // A null list is rejected here, at construction, rather than during a lookup.
        Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));
        _rows = rows;
    }

    public DbPipeNominalHydraulicTkRow GetRow(double outDiameter, double wallThickness)
    {
        if (_suitableByWallCache.TryGetValue(outDiameter, out var outDiameterContainer))
        {
            Guard.ThrowIf.Variable.IsNull(outDiameterContainer, nameof(outDiameterContainer));
            return outDiameterContainer.GetRow(wallThickness);
        }

        // For example, with outer diameters 57 and 60, a request of 58 picks 57.
        var nearestRow = _rows.MinBy(row => Math.Abs(row.OutDiameter - outDiameter));
        Guard.ThrowIf.Variable.IsNull(nearestRow, nameof(nearestRow));
        // Keeps every row within 0.1 of that outer diameter, so only wall thickness remains to
        // choose.
        outDiameterContainer = new HydraulicWallContainer(_rows.Where(r => Math.Abs(r.OutDiameter - nearestRow.OutDiameter) < 0.1).ToList());
        _suitableByWallCache[outDiameter] = outDiameterContainer;
        return outDiameterContainer.GetRow(wallThickness);
    }
}

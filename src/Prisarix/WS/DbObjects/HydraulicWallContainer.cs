/*
 * Last stage of the Tk lookup: returns the row whose wall thickness is nearest to the request,
 * caching that row under the requested thickness.
 */
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Prisarix.WS.DbObjects;

public sealed class HydraulicWallContainer
{
    private readonly IReadOnlyList<DbPipeNominalHydraulicTkRow> _rows;
    /// <summary>
    /// Stores rows directly, not containers, because this is the last stage.
    /// </summary>
    private readonly SortedList<double, DbPipeNominalHydraulicTkRow> _suitableByWallCache = new(new DoubleEpsilonComparer());

    public HydraulicWallContainer(IReadOnlyList<DbPipeNominalHydraulicTkRow> rows)
    {
        Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));
        _rows = rows;
    }

    public DbPipeNominalHydraulicTkRow GetRow(double wallThickness)
    {
        if (_suitableByWallCache.TryGetValue(wallThickness, out var wallContainer))
        {
            Guard.ThrowIf.Variable.IsNull(wallContainer, nameof(wallContainer));
            return wallContainer;
        }

        // For example, with walls 3.0 and 3.5, a request of 3.2 returns the 3.0 row (0.2 against
        // 0.3).
        var nearestRow = _rows.MinBy(row => Math.Abs(row.WallThickness - wallThickness));
        // Throws if the search found no row.
        Guard.ThrowIf.Variable.IsNull(nearestRow, nameof(nearestRow));
        _suitableByWallCache[wallThickness] = nearestRow;
        return nearestRow;
    }
}

/*
 * Gathers precision ranges into one set ordered by PrecisionRangeComparer, which keeps only one of
 * any ranges it ranks equal; GetSortedThresholds returns that live set, not a snapshot.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Eldeza.MeshDecimation;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

public sealed class GraphicThresholdsCollector
{
    private readonly SortedSet<PrecisionRange> _thresholds =
        new(PrecisionRangeComparer.Instance);

    public IReadOnlyCollection<PrecisionRange> GetSortedThresholds() => _thresholds;

    public void AddThresholds(ImmutableArray<PrecisionRange> thresholds)
    {
        foreach (var threshold in thresholds)
        {
            _thresholds.Add(threshold);
        }
    }
}

/*
 * Looks up the specific hydraulic characteristic Tk for a pipe by narrowing the table's rows in
 * three stages: nominal diameter, then outer diameter, then wall thickness. This class does the
 * first stage and hands the matching rows to a HydraulicOutContainer, which hands them on to a
 * HydraulicWallContainer. Each stage caches its result under the value that was requested, so a
 * repeat request skips the nearest-value search.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.DbTableItem;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Extensions;
using Prisarix.PipingDB.Localization;
using Prisarix.Studio;

namespace Prisarix.WS.DbObjects;

[DataType(
    Name = nameof(DbPipeNominalHydraulicTkTable),
    Text = PipingDBLocalizationDictionary.УдельныеГидравлическиеХарактеристикиТрубопроводов,
    Category = PipingDBLocalizationDictionary.Таблицы_Гидравлика,
    Application = new[] { ApplicationTypeEnum.Wsf })]
[SuppressMessage("Microsoft.Performance", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
public sealed class DbPipeNominalHydraulicTkTable : DbTableItem<DbPipeNominalHydraulicTkRow>, INotSpecExtraEquipment
{
    // Maps a requested nominal diameter to the container for the row group nearest to it. Keys are
    // compared with DoubleEpsilonComparer, not exact double equality.
    private readonly SortedList<double, HydraulicOutContainer> _suitableByDiameterCache = new(new DoubleEpsilonComparer());

    public double GetKt(double nominalDiameter, double outDiameter, double wallThickness)
    {
        // A cache hit goes straight to the outer-diameter and wall-thickness stages.
        if (_suitableByDiameterCache.TryGetValue(nominalDiameter, out var nominalDiameterContainer))
        {
            Guard.ThrowIf.Variable.IsNull(nominalDiameterContainer, nameof(nominalDiameterContainer));
            return nominalDiameterContainer.GetRow(outDiameter, wallThickness).Tk;
        }

        // An empty table returns 0 and caches nothing, so a later request can still fill the cache
        // once rows exist.
        if (!Rows.Any())
        {
            return 0;
        }

        // Picks the tabulated nominal diameter closest to the request. For example, with diameters
        // 50, 65 and 80, a request of 70 gives 65 (difference 5 against 10).
        var nearestRow = Rows.MinBy(row => Math.Abs(row.Diameter - nominalDiameter));
        Guard.ThrowIf.Variable.IsNull(nearestRow, nameof(nearestRow));
        // Collects every row within 0.1 of the nearest row's diameter, so all outer-diameter and
        // wall variants of that nominal size are kept together.
        nominalDiameterContainer = new HydraulicOutContainer(Rows.Where(r => Math.Abs(r.Diameter - nearestRow.Diameter) < 0.1).ToList());
        // The key is the requested diameter (70 in the example), not the tabulated one (65).
        _suitableByDiameterCache[nominalDiameter] = nominalDiameterContainer;
        return nominalDiameterContainer.GetRow(outDiameter, wallThickness).Tk;
    }
}

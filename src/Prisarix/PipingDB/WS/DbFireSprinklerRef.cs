/*
 * Specification row for a fire sprinkler: its own id defaulting to -1, a count defaulting to 1, an
 * IsSpec flag fixed at true, the empty fallback from DbFireSprinkler's static slot, and no child
 * rows.
 */
namespace Prisarix.PipingDB.WS;

using System.Collections.Generic;

using CAE.Db.DbObjects;
using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using CAE.Model.Markers;
using Data;
using Platform.Localization;
using PipingDB.Localization;

[DbMapType(typeof(DbFireSprinkler))]
[SpecTable(
    Text = PipingDBLocalizationDictionary.Роспуск,
    Category = PlatformLocalizationDictionary.КомплектПоставки)]
public sealed class DbFireSprinklerRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
{
    /// <summary>
    /// Stays -1 until an id is assigned; GetDbId passes it back unchanged.
    /// </summary>
    public int DbId { get; set; } = -1;

    [SpecField(Text = PipingDBLocalizationDictionary.Число)]
    public double SpecCount { get; set; } = 1.0;

    [SpecField(Text = PlatformLocalizationDictionary.Тип)]
    public DbFireSprinkler? Db => DbRef as DbFireSprinkler;

    /// <summary>
    /// Assignments are ignored, so the row always reports itself as part of the specification.
    /// </summary>
    public bool IsSpec { get => true; set { } }

    protected override IDbObject? EmptyDbRef()
    {
        return DbFireSprinkler.EmptyObjRef;
    }

    protected override int GetDbId()
    {
        return DbId;
    }

    /// <summary>
    /// Returns a new empty list for any filters.
    /// </summary>
    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        return new List<IDbSpecificationObject>();
    }
}

/*
 * Specification row for a material utility set, built like the single-material row: its own id
 * defaulting to -1, a count defaulting to 1, a settable IsSpec flag, the empty fallback taken from
 * DbCaeMaterialUtilitySet's static slot, and no child rows.
 */
namespace Prisarix.PipingDB.WS;

using System.Collections.Generic;

using CAE.Db.DbMaterialSets;
using CAE.Db.DbObjects;
using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using CAE.Model.Markers;
using Data;
using Platform.Localization;

[DbMapType(typeof(DbCaeMaterialUtilitySet))]
[SpecTable(
    Text = PlatformLocalizationDictionary.НаборМатериалов,
    Category = PlatformLocalizationDictionary.ОсновнойМатериал)]
public sealed class DbCaeMaterialUtilitySetRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
{
    /// <summary>
    /// Stays -1 until an id is assigned; GetDbId passes it back unchanged.
    /// </summary>
    public int DbId { get; set; } = -1;

    [SpecField(Text = PlatformLocalizationDictionary.Количество)]
    public double SpecCount { get; set; } = 1.0;

    [SpecField(Text = PlatformLocalizationDictionary.Тип)]
    public DbCaeMaterialUtilitySet? Db => DbRef as DbCaeMaterialUtilitySet;

    public bool IsSpec { get; set; } = true;

    protected override IDbObject? EmptyDbRef()
    {
        return DbCaeMaterialUtilitySet.EmptyObjRef;
    }

    protected override int GetDbId()
    {
        return DbId;
    }

    /// <summary>
    /// Returns a new empty list whatever filters are passed, so the set's members are not reported
    /// as nested objects here.
    /// </summary>
    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        return new List<IDbSpecificationObject>();
    }
}

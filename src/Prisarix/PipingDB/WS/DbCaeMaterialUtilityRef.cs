/*
 * Specification row for a material utility record: it carries its own database id, a count
 * defaulting to 1 and a settable IsSpec flag, takes its empty fallback from DbCaeMaterialUtility's
 * static slot, and reports no child rows.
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

[DbMapType(typeof(DbCaeMaterialUtility))]
[SpecTable(
    Text = PlatformLocalizationDictionary.ОсновнойМатериал,
    Category = PlatformLocalizationDictionary.ОсновнойМатериал)]
public sealed class DbCaeMaterialUtilityRef : RefToDbObject, IDbSpecificationObject, IDbIdProvider
{
    /// <summary>
    /// Stays -1 until an id is assigned; GetDbId passes it back unchanged.
    /// </summary>
    public int DbId { get; set; } = -1;

    [SpecField(Text = PlatformLocalizationDictionary.Количество)]
    public double SpecCount { get; set; } = 1.0;

    [SpecField(Text = PlatformLocalizationDictionary.Тип)]
    public DbCaeMaterialUtility? Db => DbRef as DbCaeMaterialUtility;

    public bool IsSpec { get; set; } = true;

    protected override IDbObject? EmptyDbRef()
    {
        return DbCaeMaterialUtility.EmptyObjRef;
    }

    protected override int GetDbId()
    {
        return DbId;
    }

    /// <summary>
    /// Returns a new empty list whatever filters are passed, so this row adds no nested report
    /// objects.
    /// </summary>
    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        return new List<IDbSpecificationObject>();
    }
}

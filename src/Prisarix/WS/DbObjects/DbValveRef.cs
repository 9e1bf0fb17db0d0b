/*
 * Specification reference for DbValve objects: it exposes DbRef cast to DbValve, null for other
 * types, and returns DbValve.EmptyObjRef as its empty fallback.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;

namespace Prisarix.WS.DbObjects;

[DbMapType (typeof (DbValve))]
[SpecTable (Text = PipingDBLocalizationDictionary.Клапан, Category = PipingDBLocalizationDictionary.Арматура)]
public sealed class DbValveRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
    public DbValve Db => DbRef as DbValve;

    #region Overrides

    protected override IDbObject EmptyDbRef()
    {
        return DbValve.EmptyObjRef;
    }

    #endregion Overrides
}

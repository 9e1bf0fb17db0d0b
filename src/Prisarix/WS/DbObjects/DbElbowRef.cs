/*
 * Reference type that exposes a linked record as DbElbow, or null for any other type, and uses
 * DbElbow.EmptyObjRef as its placeholder.
 */
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof(DbElbow))]
[SpecTable(Text = PipingDBLocalizationDictionary.Отвод, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
public sealed class DbElbowRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Наименование)]
    public new DbElbow? Db => DbRef as DbElbow;

    protected override IDbObject EmptyDbRef() => DbElbow.EmptyObjRef;
}

/*
 * Maps shower references to DbShower for specification tables, exposing the typed database object
 * and returning DbShower's stored empty object.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB.WS.Localization;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof(DbShower))]
[SpecTable(Text = PipingDBWsLocalizationDictionary.ДушеваяСетка, Category = (PlatformLocalizationDictionary)133)]
public sealed class DbShowerRef : DbConsumerRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
    public DbShower Db => DbRef as DbShower;

    protected override IDbObject EmptyDbRef()
    {
        return DbShower.EmptyObjRef;
    }
}

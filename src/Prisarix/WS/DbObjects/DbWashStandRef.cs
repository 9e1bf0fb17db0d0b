/*
 * Maps wash stand references to DbWashStand for specification tables under the plumbing equipment
 * category. EmptyDbRef returns DbWashStand's stored empty object.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB.WS.Localization;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof(DbWashStand))]
[SpecTable(Text = PipingDBWsLocalizationDictionary.Умывальник, Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование)]
public sealed class DbWashStandRef : DbConsumerRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
    public DbWashStand Db => DbRef as DbWashStand;

    protected override IDbObject EmptyDbRef()
    {
        return DbWashStand.EmptyObjRef;
    }
}

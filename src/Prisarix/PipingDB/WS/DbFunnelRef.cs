/*
 * Binds a specification row to the funnel type: Db casts DbRef and gives null for other objects,
 * and EmptyDbRef returns the static empty object kept on DbFunnel.
 */
namespace Prisarix.PipingDB.WS;

using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using Data;
using Platform.Localization;
using Localization;
using Prisarix.WS.DbObjects;

[DbMapType(typeof(DbFunnel))]
[SpecTable(
    Text = PipingDBWsLocalizationDictionary.ВоронкаСпускная,
    Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование)]
public sealed class DbFunnelRef : DbConsumerRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Тип)]
    public DbFunnel? Db => DbRef as DbFunnel;

    protected override IDbObject? EmptyDbRef()
    {
        return DbFunnel.EmptyObjRef;
    }
}

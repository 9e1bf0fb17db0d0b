/*
 * Binds a specification row to the toilet type: Db casts DbRef and gives null for other objects,
 * and EmptyDbRef returns the static empty object kept on DbPan.
 */
namespace Prisarix.PipingDB.WS;

using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using Data;
using Platform.Localization;
using Localization;
using Prisarix.WS.DbObjects;

[DbMapType(typeof(DbPan))]
[SpecTable(
    Text = PipingDBWsLocalizationDictionary.Унитаз,
    Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование)]
public sealed class DbPanRef : DbConsumerRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Тип)]
    public DbPan? Db => DbRef as DbPan;

    protected override IDbObject? EmptyDbRef()
    {
        return DbPan.EmptyObjRef;
    }
}

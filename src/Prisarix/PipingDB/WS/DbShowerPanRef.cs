/*
 * Binds a specification row to the shower tray type: Db casts DbRef and gives null for other
 * objects, and EmptyDbRef returns the static empty object kept on DbShowerPan.
 */
namespace Prisarix.PipingDB.WS;

using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using Data;
using Localization;
using Platform.Localization;
using Prisarix.WS.DbObjects;

[DbMapType(typeof(DbShowerPan))]
[SpecTable(
    Text = PipingDBWsLocalizationDictionary.ДушевойПоддон,
    Category = PlatformLocalizationDictionary.АркСпецификация)]
public sealed class DbShowerPanRef : DbConsumerRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Тип)]
    public DbShowerPan? Db => DbRef as DbShowerPan;

    protected override IDbObject? EmptyDbRef()
    {
        return DbShowerPan.EmptyObjRef;
    }
}

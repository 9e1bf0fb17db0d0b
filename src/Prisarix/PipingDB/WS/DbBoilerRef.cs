/*
 * Binds a specification row to the boiler type: Db casts the generic DbRef and gives null for any
 * other object, and EmptyDbRef returns the static empty object DbBoiler stored.
 */
namespace Prisarix.PipingDB.WS;

using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using Data;
using Platform.Localization;
using PipingDB.Localization;
using Prisarix.WS.DbObjects;

[DbMapType(typeof(DbBoiler))]
[SpecTable(
    Text = PipingDBLocalizationDictionary.Бойлеры,
    Category = PipingDBLocalizationDictionary.Водоснабжение)]
public sealed class DbBoilerRef : DbConsumerRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Тип)]
    public DbBoiler? Db => DbRef as DbBoiler;

    protected override IDbObject? EmptyDbRef()
    {
        return DbBoiler.EmptyObjRef;
    }
}

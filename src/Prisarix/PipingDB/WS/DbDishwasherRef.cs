/*
 * Binds a specification row to the dishwasher type: Db casts DbRef and gives null for other
 * objects, and EmptyDbRef returns the static empty object kept on DbDishwasher.
 */
namespace Prisarix.PipingDB.WS;

using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using Data;
using Platform.Localization;
using Localization;
using Prisarix.WS.DbObjects;

[DbMapType(typeof(DbDishwasher))]
[SpecTable(
    Text = PipingDBWsLocalizationDictionary.ПосудомоечнаяМашина,
    Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование)]
public sealed class DbDishwasherRef : DbConsumerRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Тип)]
    public DbDishwasher? Db => DbRef as DbDishwasher;

    protected override IDbObject? EmptyDbRef()
    {
        return DbDishwasher.EmptyObjRef;
    }
}

/*
 * Binds a specification row to the floor drain type: Db casts DbRef and gives null for other
 * objects, and EmptyDbRef returns the static empty object kept on DbFloorDrain.
 */
namespace Prisarix.PipingDB.WS;

using CAE.Model.BoM;
using CAE.Model.BoM.Spec;
using Data;
using Platform.Localization;
using Localization;
using Prisarix.WS.DbObjects;

[DbMapType(typeof(DbFloorDrain))]
[SpecTable(
    Text = PipingDBWsLocalizationDictionary.Трап,
    Category = PipingDBWsLocalizationDictionary.СантехническоеОборудование)]
public sealed class DbFloorDrainRef : DbConsumerRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Тип)]
    public DbFloorDrain? Db => DbRef as DbFloorDrain;

    protected override IDbObject? EmptyDbRef()
    {
        return DbFloorDrain.EmptyObjRef;
    }
}

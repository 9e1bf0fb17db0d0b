/*
 * Pairs the DbBoltRef specification reference with the DbBolt data type. The reference casts its
 * DbRef to DbBolt and falls back to DbBolt.EmptyObjRef. SetEmptyObject is the only code that fills
 * that static property, so the fallback is null until it runs, and a later call overwrites the
 * value shared by all instances.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;

namespace Prisarix.WS.DbObjects;

[DbMapType (typeof (DbBolt))]
[SpecTable (Text = PipingDBLocalizationDictionary.Задвижка, Category = PipingDBLocalizationDictionary.Арматура)]
public sealed class DbBoltRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
    public DbBolt Db => DbRef as DbBolt;

    protected override IDbObject EmptyDbRef ()
    {
        return DbBolt.EmptyObjRef;
    }
}

[DataType (Name = "Bolt",
           Text = PipingDBLocalizationDictionary.Задвижка,
           Category = PipingDBLocalizationDictionary.Устройства_ЗапорнаяАрматура)]
public sealed class DbBolt : DbMaterialFixture
{
    #region Методы

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    #endregion Методы

    #region Свойства

    public static IDbObject EmptyObjRef { get; private set; }

    #endregion Свойства
}

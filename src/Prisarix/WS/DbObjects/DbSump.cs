/*
 * Pairs a specification reference with the DbSump data type, which derives directly from
 * DbFixture. DbSumpRef casts DbRef to DbSump, giving null for other types, and uses
 * DbSump.EmptyObjRef as its empty fallback. That static property is written only by
 * SetEmptyObject, so it is null before the first call and shared by all instances afterwards.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;

namespace Prisarix.WS.DbObjects;

[DbMapType (typeof (DbSump))]
[SpecTable (Text = DataBaseLocalizationDictionary.Приямок, Category = PipingDBLocalizationDictionary.Арматура)]
public sealed class DbSumpRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
    public DbSump Db => DbRef as DbSump;

    #region Overrides

    protected override IDbObject EmptyDbRef()
    {
        return DbSump.EmptyObjRef;
    }

    #endregion Overrides
}

[DataType (Name = "Sump", Text = DataBaseLocalizationDictionary.Приямок, Category = PipingDBLocalizationDictionary.Устройства_Оборудование)]
public sealed class DbSump : DbFixture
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

/*
 * Pairs a specification reference with the DbFireControllerFixture data type, whose DataType
 * attribute excludes it from the VentiluationWater application. DbFireControllerFixtureRef casts
 * DbRef to the fixture type, giving null for other types, and uses the fixture's static
 * EmptyObjRef as its empty fallback. The fallback stays null until SetEmptyObject stores an
 * object, and the stored object is shared by every instance.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Studio;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof (DbFireControllerFixture))]
[SpecTable (Text = PipingDBLocalizationDictionary.УзелУправленияАУП, Category = PipingDBLocalizationDictionary.Пожаротушение)]
public sealed class DbFireControllerFixtureRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
    public DbFireControllerFixture Db => DbRef as DbFireControllerFixture;

    #region Overrides

    protected override IDbObject EmptyDbRef()
    {
        return DbFireControllerFixture.EmptyObjRef;
    }

    #endregion Overrides
}

[DataType (Text = PipingDBLocalizationDictionary.УзелУправленияАУП, Category = PipingDBLocalizationDictionary.Устройства_Пожаротушение,
           ExceptApplication = [ApplicationTypeEnum.VentiluationWater])]
public sealed class DbFireControllerFixture : DbMaterialFixture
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

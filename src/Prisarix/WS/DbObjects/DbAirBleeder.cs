/*
 * Links a specification-table reference type to the air bleeder data type. AirBleederRef exposes
 * its referenced database object typed as AirBleeder. When it needs a placeholder, it falls back
 * to the empty object that AirBleeder keeps in a static property. That property stays null until
 * SetEmptyObject is called, and each later call replaces it for every instance.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof (AirBleeder))]
[SpecTable (Text = PipingDBLocalizationDictionary.КлапанВоздухосбросный, Category = PipingDBLocalizationDictionary.Арматура)]
public sealed class AirBleederRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
    public AirBleeder Db => DbRef as AirBleeder;

    #region Overrides

    protected override IDbObject EmptyDbRef()
    {
        return AirBleeder.EmptyObjRef;
    }

    #endregion Overrides
}

[DataType (Name = "AirBleeder",
           Text = PipingDBLocalizationDictionary.КлапанВоздухосбросный,
           Category = PipingDBLocalizationDictionary.Устройства_ЗапорнаяАрматура,
           Visible = false)]
public sealed class AirBleeder : DbMaterialFixture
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

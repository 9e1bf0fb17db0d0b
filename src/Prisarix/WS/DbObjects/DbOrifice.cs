/*
 * Pairs a specification reference with the Orifice data type. Unlike the fixture types, Orifice
 * derives from DbMaterialPipingDevice, and its attribute sets Visible to false. OrificeRef casts
 * DbRef to Orifice, so any other object type reads as null. For its empty fallback it returns
 * Orifice.EmptyObjRef, a static value that stays null until SetEmptyObject stores one.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof (Orifice))]
[SpecTable (Text = PipingDBLocalizationDictionary.Диафрагма, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
public sealed class OrificeRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
    public Orifice Db => DbRef as Orifice;

    #region Overrides

    protected override IDbObject EmptyDbRef()
    {
        return Orifice.EmptyObjRef;
    }

    #endregion Overrides
}

[DataType (Name           = "Orifice",
           Text           = PipingDBLocalizationDictionary.Диафрагма,
           Category       = PipingDBLocalizationDictionary.Устройства_ДеталиТрубопроводов,
           Visible        = false)]
public sealed class Orifice : DbMaterialPipingDevice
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

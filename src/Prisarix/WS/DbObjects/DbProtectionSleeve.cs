/*
 * Pairs a specification reference with the ProtectionSleeve data type, a hidden material piping
 * device that stores sleeve dimensions. ProtectionSleeveRef casts DbRef to ProtectionSleeve and
 * falls back to the static EmptyObjRef, which stays null until SetEmptyObject stores an object.
 * The dimension fields are plain stored values in the technical dimensions category, ordered 400
 * to 430 in the property list.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;
using PlatformLocalizationDictionary = Prisarix.Platform.Localization.PlatformLocalizationDictionary;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof (ProtectionSleeve))]
[SpecTable (Text = PipingDBLocalizationDictionary.ГильзаЗащитная, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
public sealed class ProtectionSleeveRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Обозначение)]
    public ProtectionSleeve Db => DbRef as ProtectionSleeve;

    #region Overrides

    protected override IDbObject EmptyDbRef()
    {
        return ProtectionSleeve.EmptyObjRef;
    }

    #endregion Overrides
}

[DataType (Name     = "ProtectionSleeve",
           Text     = PipingDBLocalizationDictionary.ГильзаЗащитная,
           Category = PipingDBLocalizationDictionary.Устройства_ДеталиТрубопроводов,
           Visible  = false)]
public sealed class ProtectionSleeve : DbMaterialPipingDevice
{
    #region Свойства

    /// <summary>
    /// Inner diameter, wall thickness and outer diameter are stored independently; the class
    /// computes none of them from the others and does not check that they agree. Anyone changing
    /// one should update the related values themselves.
    /// </summary>
    [PropertyOrder(400)]
    [DataFieldPrimitive (Text     = PipingDBLocalizationDictionary.ВнутреннийДиаметр_Мм,
                         Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double DiameterIn { get; set; }

    [PropertyOrder(410)]
    [DataFieldPrimitive (Text     = PipingDBLocalizationDictionary.ВнешнийДиаметр_Мм,
                         Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double DiameterOut { get; set; }

    [PropertyOrder(420)]
    [DataFieldPrimitive (Text     = PipingDBLocalizationDictionary.ТолщинаСтенки_Мм,
                         Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double WallThickness { get; set; }

    /// <summary>
    /// Held as a string, so the thread value is stored exactly as entered, not as a number.
    /// </summary>
    [PropertyOrder(430)]
    [DataFieldPrimitive (Text     = PipingDBLocalizationDictionary.КрепежнаяРезьба_Мм,
                         Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public string BindingThread { get; set; }

    #endregion Свойства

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

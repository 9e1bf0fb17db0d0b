/*
 * Defines a cross fitting record with two main diameters, two out diameters, a Degree value and
 * four GeomShift lengths, together with a reference type for the specification table. The
 * reference returns the linked record only when it is a DbCross, and null otherwise. Its
 * placeholder comes from the static EmptyObjRef, which stays null until SetEmptyObject runs on
 * some instance and is then shared by all.
 */
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof(DbCross))]
[SpecTable(Text = PipingDBLocalizationDictionary.КрестовинаОдноплоскостная, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
public sealed class DbCrossRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Наименование)]
    public new DbCross? Db => DbRef as DbCross;

    protected override IDbObject EmptyDbRef() => DbCross.EmptyObjRef;
}

/// <summary>
/// Registers CrossDiameterConverter as the converter attached to this record type.
/// </summary>
[DbConverter(typeof(CrossDiameterConverter))]
[DataType(Name = "Cross", Text = PipingDBLocalizationDictionary.КрестовинаОдноплоскостная, Category = PipingDBLocalizationDictionary.Устройства_Трубы_Фитинги)]
public sealed class DbCross : DbFittingBase
{
    /// <summary>
    /// Name sets Diameter1 as the data-field name, which differs from the property name, so the two
    /// can be changed independently.
    /// </summary>
    [PropertyOrder(400)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МагистральДиаметр1_мм, Name = "Diameter1", Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double MainDiameter1 { get; set; }

    [PropertyOrder(410)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МагистральДиаметр2_мм, Name = "Diameter1_2", Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double MainDiameter2 { get; set; }

    /// <summary>
    /// Orders 420 and 421 keep the two out diameters side by side, after the main diameters (400,
    /// 410) and before Degree (430).
    /// </summary>
    [PropertyOrder(420)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ОтводДиаметр1_мм, Name = "Diameter2", Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double OutDiameter1 { get; set; }

    [PropertyOrder(421)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ОтводДиаметр2_мм, Name = "Diameter3", Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double OutDiameter2 { get; set; }

    [PropertyOrder(430)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Градус, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double Degree { get; set; }

    /// <summary>
    /// The four GeomShift values use orders 500 to 530 in their own category, so they follow every
    /// dimension field.
    /// </summary>
    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Длина_1_йМагистрали_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
    public double GeomShift1 { get; set; }

    [PropertyOrder(510)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Длина_2_йМагистрали_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
    public double GeomShift2 { get; set; }

    [PropertyOrder(520)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Длина_1_гоОтвода_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
    public double GeomShift3 { get; set; }

    [PropertyOrder(530)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Длина_2_гоОтвода_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
    public double GeomShift4 { get; set; }


    /// <summary>
    /// Stores the argument in the static property, so the last call from any instance decides what
    /// every DbCrossRef gets from EmptyDbRef.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public static IDbObject? EmptyObjRef { get; private set; }
}

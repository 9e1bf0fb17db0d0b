/*
 * Defines a biplanar cross fitting record with the same fields, orders and data-field names as
 * DbCross, together with its reference type for the specification table. It has its own data type
 * name CrossBiplanar, its own converter and its own static placeholder, so placeholders of the two
 * cross types never mix. The reference returns the linked record only when it is a DbCrossBiplanar
 * and otherwise null. EmptyObjRef is null until SetEmptyObject has been called on an instance.
 */
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof(DbCrossBiplanar))]
[SpecTable(Text = PipingDBLocalizationDictionary.КрестовинаДвухплоскостная, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
public sealed class DbCrossBiplanarRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Наименование)]
    public new DbCrossBiplanar? Db => DbRef as DbCrossBiplanar;

    protected override IDbObject EmptyDbRef() => DbCrossBiplanar.EmptyObjRef;
}

/// <summary>
/// Registers CrossBiplanarDiameterConverter, not the DbCross converter, for this type.
/// </summary>
[DbConverter(typeof(CrossBiplanarDiameterConverter))]
[DataType(Name = "CrossBiplanar", Text = PipingDBLocalizationDictionary.КрестовинаДвухплоскостная, Category = PipingDBLocalizationDictionary.Устройства_Трубы_Фитинги)]
public sealed class DbCrossBiplanar : DbFittingBase
{
    /// <summary>
    /// The data-field names Diameter1, Diameter1_2, Diameter2 and Diameter3 match those on DbCross,
    /// so both types expose the same field names for their diameters.
    /// </summary>
    [PropertyOrder(400)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МагистральДиаметр1_мм, Name = "Diameter1", Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double MainDiameter1 { get; set; }

    [PropertyOrder(410)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МагистральДиаметр2_мм, Name = "Diameter1_2", Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double MainDiameter2 { get; set; }

    [PropertyOrder(420)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ОтводДиаметр1_мм, Name = "Diameter2", Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double OutDiameter1 { get; set; }

    [PropertyOrder(421)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ОтводДиаметр2_мм, Name = "Diameter3", Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double OutDiameter2 { get; set; }

    [PropertyOrder(430)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Градус, Category = PipingDBLocalizationDictionary.ТехническиеГабариты)]
    public double Degree { get; set; }

    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Длина_1_йМагистрали_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
    public double GeomShift1 { get; set; }

    [PropertyOrder(510)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Длина_2_йМагистрали_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
    public double GeomShift2 { get; set; }

    [PropertyOrder(520)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Длина_1_гоОтвода_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
    public double GeomShift3 { get; set; }

    /// <summary>
    /// The highest order here, 530, places the last GeomShift at the end of the list.
    /// </summary>
    [PropertyOrder(530)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Длина_2_гоОтвода_Мм, Category = PipingDBLocalizationDictionary.ГеометрияПодрезкиТруб)]
    public double GeomShift4 { get; set; }


    /// <summary>
    /// Overwrites the shared static placeholder; a later call from any instance replaces it for
    /// every DbCrossBiplanarRef.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public static IDbObject? EmptyObjRef { get; private set; }
}

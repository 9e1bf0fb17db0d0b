namespace Prisarix.PipingDB.Environment;

using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;
using Prisarix.WS.DbObjects;

/// <summary>
/// Термометр технический.
/// </summary>
[DataType(Name = "Thermometer", Text = PipingDBLocalizationDictionary.Термометр, Category = PipingDBLocalizationDictionary.Устройства_Оборудование)]
public sealed class DbThermometer : DbFixture
{
    /// <summary>
    /// Монтажая длина, мм.
    /// </summary>
    [PropertyOrder(200)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МонтажнаяДлина_Мм, Category = PlatformLocalizationDictionary.Размеры)]
    public double InstalledLength { get; set; }

    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Пустой объект.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; } = null!;
}

/// <summary>
/// Счётчик количества тепла ссылка.
/// </summary>
[DbMapType(typeof(HeatMeter))]
[SpecTable(Text = PipingDBLocalizationDictionary.СчетчикКоличестваТеплоты, Category = PlatformLocalizationDictionary.Оборудование)]
public sealed class HeatMeterRef : DbFixtureRef
{
    /// <summary>
    /// Счётчик количества тепла.
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.Наименование)]
    public HeatMeter? Db => DbRef as HeatMeter;

    /// <inheritdoc />
    protected override IDbObject EmptyDbRef() => HeatMeter.EmptyObjRef;
}

/// <summary>
/// Класс для таблицы входящей арматуры и предохранительных устройств, счётчиков.
/// </summary>
[DataType(Name = "HeatMeter", Text = PipingDBLocalizationDictionary.СчетчикКоличестваТеплоты, Category = PipingDBLocalizationDictionary.Устройства_Оборудование, Visible = false)]
public sealed class HeatMeter : DbPressurePipingDevice
{
    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Пустой объект.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; } = null!;
}

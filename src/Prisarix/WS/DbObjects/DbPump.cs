/*
 * Defines a pump record with head, feed, speed, power and pressure values and a connection height,
 * together with a reference type for the specification table. The reference casts its linked
 * record to DbPump, yielding null for other types. It falls back to the static EmptyObjRef, which
 * is null until SetEmptyObject is called and is then shared by every instance. The pump values sit
 * in one category with orders 200 to 220.
 */
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects;

/// <summary>
/// Database reference to pump.
/// </summary>
[DbMapType(typeof(DbPump))]
[SpecTable(Text = PipingDBLocalizationDictionary.Насос, Category = PlatformLocalizationDictionary.ЗапорныеУстройства)]
public sealed class DbPumpRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Наименование)]
    public new DbPump? Db => DbRef as DbPump;

    protected override IDbObject EmptyDbRef() => DbPump.EmptyObjRef;
}

/// <summary>
/// Element of database type "PUMP".
/// </summary>
[DataType(Name = "Pump", Text = PipingDBLocalizationDictionary.Насос, Category = PipingDBLocalizationDictionary.Устройства_Оборудование)]
public sealed class DbPump : DbFixture, IDbConnectionPositionInfo
{
    /// <summary>
    /// Head.
    /// </summary>
    [PropertyOrder(200)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Напор_М, Category = PlatformLocalizationDictionary.Габаритные)]
    public double Head { get; set; }

    /// <summary>
    /// Feed.
    /// </summary>
    [PropertyOrder(205)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Подача_М3_ч, Category = PlatformLocalizationDictionary.Габаритные)]
    public double Feed { get; set; }

    /// <summary>
    /// Speed.
    /// </summary>
    [PropertyOrder(210)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ЧастотаВращения_Об_мин, Category = PlatformLocalizationDictionary.Габаритные)]
    public double Speed { get; set; }

    /// <summary>
    /// Power.
    /// </summary>
    [PropertyOrder(215)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МощностьЭлектродвигателя_КВт, Category = PlatformLocalizationDictionary.Габаритные)]
    public double Power { get; set; }

    /// <summary>
    /// Pressure.
    /// </summary>
    [PropertyOrder(220)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МаксимальноеРабочееДавление_КПа, Category = PlatformLocalizationDictionary.Габаритные)]
    public double Pressure { get; set; }

    /// <summary>
    /// Order 104 puts this field ahead of the pump values despite being declared after them. It
    /// uses the same text, description, category and order as ConnectionHeight in DbVertPipeDevice.
    /// </summary>
    [PropertyOrder(104)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ВысотаСтыковки_Мм, Description = PlatformLocalizationDictionary.Расстояние_по_z_от_начала_координат_габарита_устройства_до_точки_стыковки__1, Category = PlatformLocalizationDictionary.Установочные)]
    public double ConnectionHeight { get; set; }


    /// <summary>
    /// Stores the placeholder statically, so one call serves every DbPumpRef, and the latest call
    /// wins.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public static IDbObject? EmptyObjRef { get; private set; }
}

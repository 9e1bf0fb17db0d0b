/*
 * Defines the DbWaterGauge device record, which adds no fields to DbFixture, and a reference type
 * that returns the linked record as DbWaterGauge, or null for other types. The placeholder that
 * EmptyDbRef returns is the static EmptyObjRef, set by the last SetEmptyObject call.
 */
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof(DbWaterGauge))]
[SpecTable(Text = PipingDBLocalizationDictionary.СчетчикВоды, Category = PlatformLocalizationDictionary.ЗапорныеУстройства)]
public sealed class DbWaterGaugeRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Наименование)]
    public new DbWaterGauge? Db => DbRef as DbWaterGauge;

    protected override IDbObject EmptyDbRef() => DbWaterGauge.EmptyObjRef;
}

[DataType(Name = "WaterGauge", Text = PipingDBLocalizationDictionary.СчетчикВоды, Category = PipingDBLocalizationDictionary.Устройства_Оборудование)]
public sealed class DbWaterGauge : DbFixture
{
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public static IDbObject? EmptyObjRef { get; private set; }
}

/*
 * Defines a manometer device record that adds no fields to DbFixture, plus a reference type that
 * returns the linked record as DbManometer or null. SetEmptyObject stores a placeholder in a
 * static property that every DbManometerRef returns from EmptyDbRef.
 */
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof(DbManometer))]
[SpecTable(Text = PipingDBLocalizationDictionary.Манометр, Category = PlatformLocalizationDictionary.ЗапорныеУстройства)]
public sealed class DbManometerRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Наименование)]
    public new DbManometer? Db => DbRef as DbManometer;

    protected override IDbObject EmptyDbRef() => DbManometer.EmptyObjRef;
}

[DataType(Name = "Manometer", Text = PipingDBLocalizationDictionary.Манометр, Category = PipingDBLocalizationDictionary.Устройства_Оборудование)]
public sealed class DbManometer : DbFixture
{
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public static IDbObject? EmptyObjRef { get; private set; }
}

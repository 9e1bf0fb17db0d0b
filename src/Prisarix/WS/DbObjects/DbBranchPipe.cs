/*
 * Defines a pipe-fitting data record with an outer diameter and a wall thickness, plus a reference
 * type that exposes a linked record as that type for the specification table. The reference casts
 * its stored record with `as`, so it yields null when the link holds another type. Its placeholder
 * record is kept in a static property shared by every instance.
 */
using Prisarix.PipingDB.Valves;

namespace Prisarix.WS.DbObjects;

[DbMapType(typeof(DbBranchPipe))]
[SpecTable(Text = PipingDBLocalizationDictionary.Патрубок, Category = PipingDBLocalizationDictionary.ДеталиТрубопроводов)]
public sealed class BranchPipeRef : DbFixtureRef
{
    [SpecField(Text = PlatformLocalizationDictionary.Наименование)]
    public new DbBranchPipe? Db => DbRef as DbBranchPipe;

    protected override IDbObject EmptyDbRef() => DbBranchPipe.EmptyObjRef;
}

[DataType(Name = "BranchPipe", Text = PipingDBLocalizationDictionary.Патрубок, Category = PipingDBLocalizationDictionary.Устройства_ДеталиТрубопроводов
    , ExceptApplication = [ApplicationTypeEnum.PipingImagePort])]
public sealed class DbBranchPipe : DbMaterialFixture
{
    [PropertyOrder(310)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.НаружныйДиаметр_Мм, Category = PlatformLocalizationDictionary.Установочные)]
    public double OutDiameter { get; set; }

    [PropertyOrder(320)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ТолщинаСтенки_Мм, Category = PlatformLocalizationDictionary.Установочные)]
    public double WallThickness { get; set; }


    /// <summary>
    /// Writes the static property, so the last call from any instance sets the placeholder that
    /// every BranchPipeRef returns.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public static IDbObject? EmptyObjRef { get; private set; }
}

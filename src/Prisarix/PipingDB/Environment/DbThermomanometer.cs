namespace Prisarix.PipingDB.Environment;

using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;

/// <summary>
/// Термоманометр технический
/// </summary>
[DataType(Name = "Thermomanometer", Text = PipingDBLocalizationDictionary.Термоманометр, Category = PipingDBLocalizationDictionary.Устройства_Оборудование, Visible = false)]
public sealed class Thermomanometer : DbFixture
{
    /// <summary>
    /// Длина погружной части, мм.
    /// </summary>
    [PropertyOrder(200)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДлинаПогружнойЧасти_Мм, Category = PlatformLocalizationDictionary.Размеры)]
    public double InstalledLength { get; set; }

    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Пустой объект.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; } = null!;
}

/// <summary>
/// Термоманометр ссылка.
/// </summary>
[DbMapType(typeof(Thermomanometer))]
[SpecTable(Text = PipingDBLocalizationDictionary.Термоманометр, Category = PlatformLocalizationDictionary.Оборудование)]
public sealed class ThermomanometerRef : DbFixtureRef
{
    /// <summary>
    /// Термоманометр.
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.Наименование)]
    public Thermomanometer? Db => DbRef as Thermomanometer;

    /// <inheritdoc />
    protected override IDbObject EmptyDbRef() => Thermomanometer.EmptyObjRef;
}

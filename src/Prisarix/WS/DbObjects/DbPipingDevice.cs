/*
 * Base types for piping devices that appear in the specification. DbPipingDeviceBase makes each
 * device count as a single specification item that is always included and has no child objects.
 * DbPipingDevice adds stored sizes, a pipe material and two pressure fields shown in the sketch
 * category.
 */
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB.CalcData;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;

namespace Prisarix.WS.DbObjects;

/// <summary>
/// Width, Height and Depth are plain stored values here, unlike DbSizedPipingDevice, which maps
/// them onto its own persisted fields.
/// </summary>
public abstract class DbPipingDevice : DbPipingDeviceBase
{
    /// <inheritdoc />
    public override double Width { get; set; }

    /// <inheritdoc />
    public override double Height { get; set; }

    /// <inheritdoc />
    public override double Depth { get; set; }

    /// <summary>
    /// The default is steel, and the editor shows values through the pipe material converter of
    /// DbPipe.
    /// </summary>
    [PropertyOrder(201)]
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.Материал,
        Category = PlatformLocalizationDictionary.Эскиз,
        DefaultValue = WsPipeMaterial.Steel,
        TypeConverter = typeof(DbPipe.PipeMaterialValuesConverter))]
    public WsPipeMaterial PipeMaterial { get; set; }

    [PropertyOrder(210)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.УсловноеДавлениеРу_МПа, Category = PlatformLocalizationDictionary.Эскиз)]
    public double ConventionalPressure { get; set; }

    [PropertyOrder(220)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.РабочееДавлениеРраб_МПа, Category = PlatformLocalizationDictionary.Эскиз)]
    public double OperatingPressure { get; set; }
}

public abstract class DbPipingDeviceBase : DbAcadDevice, IDbSpecificationObject, IDbIdProvider
{
    /// <summary>
    /// Returns a new empty list on each call, so the device adds no children itself.
    /// </summary>
    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        // спецификация сама найдет зависимые вложенные устройства
        return new List<IDbSpecificationObject>();
    }

    /// <summary>
    /// Always reads 1; the setter discards assigned values, so each device counts as one item.
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.Количество)]
    public double SpecCount
    {
        get { return 1; }
        set { }
    }

    /// <summary>
    /// Always true, so the device is always part of the specification; assignments are ignored.
    /// </summary>
    public bool IsSpec
    {
        get { return true; }
        set { }
    }

    /// <inheritdoc />
    public override string ToString()
    {
        // Falls back to an empty string so display code never gets null.
        return DbName ?? String.Empty;
    }
}

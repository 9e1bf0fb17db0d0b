/*
 * Special-equipment device that is a hidden data type. It stores its own sizes directly and
 * exposes them to the sketch editor through the dimension setters. Unlike DbPipingDeviceBase, its
 * specification quantity is a stored, editable value, although it is likewise always included and
 * has no children.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.Eldeza.Attributes;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;

namespace Prisarix.WS.DbObjects;

/// <summary>
/// Maps to its own type rather than to a separate catalogue type.
/// </summary>
[DbMapType(typeof(DbSpecEquipment))]
[SpecTable(Text = PipingDBLocalizationDictionary.НеИспользовать, Category = PipingDBLocalizationDictionary.НеИспользовать)]
[DataType(Name = nameof(DbSpecEquipment), Text = PipingDBLocalizationDictionary.Спецоборудование, Category = PipingDBLocalizationDictionary.Спецоборудование, Visible = false)]
[SuppressMessage("Microsoft.Performance", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
public sealed class DbSpecEquipment : DbAcadDevice, IDbSpecificationObject, IDbIdProvider
{
    /// <summary>
    /// A new empty list each call; dependent nested devices are not added here.
    /// </summary>
    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        // спецификация сама найдет зависимые вложенные устройства
        return new List<IDbSpecificationObject>();
    }

    /// <summary>
    /// Stored and settable, so the quantity is whatever was assigned; it is 0 until set.
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.Количество)]
    public double SpecCount { get; set; }

    /// <summary>
    /// Always true; assignments are ignored.
    /// </summary>
    public bool IsSpec
    {
        get { return true; }
        set { }
    }

    /// <summary>
    /// Depth is edited as length through the same length-or-depth setter that DbSizedPipingDevice
    /// uses for LengthDb, but here it is stored directly.
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ДлинаНаСхеме, Category = PlatformLocalizationDictionary.Эскиз)]
    [EldezaProperty(typeof(EldezaDimensionsLengthOrDepthPropertySetter), readOnly: false)]
    public override double Depth { get; set; }

    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ШиринаМм, Category = PlatformLocalizationDictionary.Эскиз)]
    [EldezaProperty(typeof(EldezaDimensionsWidthPropertySetter), readOnly: false)]
    public override double Width { get; set; }
    
    [PropertyOrder(102)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ВысотаМм, Category = PlatformLocalizationDictionary.Эскиз)]
    [EldezaProperty(typeof(EldezaDimensionsHeightPropertySetter), readOnly: false)]
    public override double Height { get; set; }

    /// <inheritdoc />
    public override string ToString()
    {
        // Falls back to an empty string when there is no name.
        return DbName ?? String.Empty;
    }
}

/*
 * Three-level chain of piping device base types. DbSizedPipingDevice redirects the inherited
 * Width, Height and Depth to persisted fields named Length, Height and Width.
 * DbPressurePipingDevice adds nominal and operating pressure. DbPressureVertPipeDevice adds a
 * connection height and a link to an assembly kit, and delegates the kit matrix, the 3D view and
 * the space to one PrefabHelper per instance.
 */
using Prisarix.Graphic.Interfaces;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.Eldeza.Attributes;
using Prisarix.CAE.Db.Eldeza.EldezaPropertySetters.Catalog.Dimensions;
using Prisarix.Data;

namespace Prisarix.WS.DbObjects;

public abstract class DbSizedPipingDevice : DbPipingDeviceBase
{
    [PropertyOrder(101)]
    [DataFieldPrimitive(Name = "Width", Text = PlatformLocalizationDictionary.ШиринаМм, Category = PlatformLocalizationDictionary.Эскиз)]
    [EldezaProperty(typeof(EldezaDimensionsWidthPropertySetter), readOnly: false)]
    public double WidthDb { get; set; }

    [PropertyOrder(102)]
    [DataFieldPrimitive(Name = "Height", Text = PlatformLocalizationDictionary.ВысотаМм, Category = PlatformLocalizationDictionary.Эскиз)]
    [EldezaProperty(typeof(EldezaDimensionsHeightPropertySetter), readOnly: false)]
    public double HeightDb { get; set; }

    /// <summary>
    /// Virtual, so a subclass that overrides it also changes what Width returns.
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Name = "Length", Text = PlatformLocalizationDictionary.ДлинаМм, Category = PlatformLocalizationDictionary.Эскиз)]
    [EldezaProperty(typeof(EldezaDimensionsLengthOrDepthPropertySetter), readOnly: false)]
    public virtual double LengthDb { get; set; }

    /// <inheritdoc />
    public override double Depth
    {
        // Depth is stored in WidthDb, which is persisted as "Width".
        get => WidthDb;
        set => WidthDb = value;
    }

    /// <inheritdoc />
    public override double Width
    {
        // Width is stored in LengthDb, which is persisted as "Length". For example, setting Width
        // to 500 saves Length = 500.
        get => LengthDb;
        set => LengthDb = value;
    }

    /// <inheritdoc />
    public override double Height
    {
        get => HeightDb;
        set => HeightDb = value;
    }
}

public abstract class DbPressurePipingDevice : DbSizedPipingDevice
{
    [PropertyOrder(210)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.УсловноеДавлениеРу_МПа, Category = PlatformLocalizationDictionary.Эскиз)]
    public double ConventionalPressure { get; set; }

    [PropertyOrder(220)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.РабочееДавлениеРраб_МПа, Category = PlatformLocalizationDictionary.Эскиз)]
    public double OperatingPressure { get; set; }
}

public abstract class DbPressureVertPipeDevice : DbPressurePipingDevice, IDbConnectionPositionInfo, IDbSpaceProvider, IPrefabProvider, IPrefabRefProvider
{
    /// <summary>
    /// Owned by this instance; it holds the kit matrix text and works out the transformation, view
    /// and space from it.
    /// </summary>
    private readonly PrefabHelper _prefabHelper = new();

    [PropertyOrder(104)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ВысотаПатрубка, Description = PlatformLocalizationDictionary.ВысотаПатрубкаОтЦентраРасчетнойТочки, Category = PlatformLocalizationDictionary.Соединения)]
    public double ConnectionHeight { get; set; }

    [PropertyOrder(180)]
    [DataFieldParent(Text = PipingDBLocalizationDictionary.СборочнаяЕдиница, Category = PlatformLocalizationDictionary.Инфо, HasResetMenuItem = true)]
    public DbPrefabModelKit? DbPrefabRef { get; set; }

    /// <summary>
    /// Hidden persisted field that passes the matrix text straight through to the helper.
    /// </summary>
    [DataFieldPrimitive(
        Text = PipingDBLocalizationDictionary.МатрицаСборки,
        Category = PlatformLocalizationDictionary.Инфо,
        Visible = false)]
    public string? KitMatrixStrData
    {
        get => _prefabHelper.PrefabMatrixStrData;
        set => _prefabHelper.PrefabMatrixStrData = value;
    }

    /// <summary>
    /// Read from the helper, so it reflects the last KitMatrixStrData that was assigned.
    /// </summary>
    public ISpaceItemMatrix3d PrefabTransformation => _prefabHelper.LocalPrefabTransformation;

    /// <inheritdoc />
    public override IDbGraphic? Db3dView => _prefabHelper.Resolve3dView(DbGraphicRef, DbPrefabRef);

    /// <summary>
    /// Explicit interface implementation, reachable only through an IDbSpaceProvider reference. The
    /// helper resolves the space from this device and its kit reference.
    /// </summary>
    IDbSpace IDbSpaceProvider.Space => _prefabHelper.GetSpace(this, DbPrefabRef);
}

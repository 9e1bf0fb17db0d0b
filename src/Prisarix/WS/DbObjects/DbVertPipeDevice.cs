/*
 * Abstract base for sized piping devices that have a connection height and a diameter and can
 * belong to a prefab kit. Each instance creates its own PrefabHelper along with the object. The
 * helper holds the kit matrix string and supplies the local transformation. The 3D view and the
 * space are resolved through the helper from the current DbPrefabRef each time they are read, so
 * changing DbPrefabRef affects them on the next read.
 */
namespace Prisarix.WS.DbObjects;

/// <summary>
/// Abstract class for pipe device with vertical length.
/// </summary>
public abstract class DbVertPipeDevice : DbSizedPipingDevice, IDbConnectionPositionInfo, IDbSpaceProvider, IPrefabProvider
    , IPrefabRefProvider
{
    [PropertyOrder(104)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ВысотаСтыковки_Мм, Description = PlatformLocalizationDictionary.Расстояние_по_z_от_начала_координат_габарита_устройства_до_точки_стыковки__1, Category = PlatformLocalizationDictionary.Установочные)]
    public double ConnectionHeight { get; set; }

    [PropertyOrder(200)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.ДиаметрУсловногоПрохода_Мм, Category = PlatformLocalizationDictionary.Габаритные)]
    public double Diameter { get; set; }

    [PropertyOrder(180)]
    [DataFieldParent(Text = PipingDBLocalizationDictionary.СборочнаяЕдиница, Category = PlatformLocalizationDictionary.Связи, HasResetMenuItem = true)]
    public DbPrefabModelKit DbPrefabRef { get; set; }

    /// <summary>
    /// Hidden from the editor; the string lives in the helper, so reading it back returns whatever
    /// the helper holds rather than a field of this class.
    /// </summary>
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МатрицаСборки, Category = PlatformLocalizationDictionary.Связи, Visible = false)]
    public string KitMatrixStrData
    {
        get => _prefabHelper.PrefabMatrixStrData;
        set => _prefabHelper.PrefabMatrixStrData = value;
    }

    public ISpaceItemMatrix3d PrefabTransformation => _prefabHelper.LocalPrefabTransformation;

    /// <summary>
    /// Passes both the device's own graphic reference and the kit reference to the helper, which
    /// chooses the view to return.
    /// </summary>
    public override IDbGraphic Db3dView => _prefabHelper.Resolve3dView(DbGraphicRef, DbPrefabRef);

    /// <summary>
    /// Explicit implementation, so Space is reachable only through an IDbSpaceProvider reference.
    /// </summary>
    IDbSpace IDbSpaceProvider.Space => _prefabHelper.GetSpace(this, DbPrefabRef);

    private readonly PrefabHelper _prefabHelper = new PrefabHelper();
}

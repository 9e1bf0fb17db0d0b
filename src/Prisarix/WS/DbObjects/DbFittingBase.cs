namespace Prisarix.WS.DbObjects;

using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.Space;
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using PipingDB.CalcData;

/// <summary>
/// Базовый класс для соединительных деталей.
/// </summary>
public abstract class DbFittingBase : DbPipingDevice, IDbSpaceProvider, IPrefabProvider, IPrefabRefProvider
{
    /// <summary>
    /// Сборочная единица.
    /// </summary>
    [PropertyOrder(180)]
    [DataFieldParent(Text = PipingDBLocalizationDictionary.СборочнаяЕдиница, Category = PlatformLocalizationDictionary.ИнженерныйСборщик, HasResetMenuItem = true)]
    public DbPrefabModelKit? DbPrefabRef { get; set; }

    /// <summary>
    /// Матрица трансформации 3D сборки (pb.lob.transformation.tsf).
    /// </summary>
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.МатрицаСборки, Category = PlatformLocalizationDictionary.ИнженерныйСборщик, Visible = false)]
    public string? KitMatrixStrData
    {
        // The matrix text is stored in the prefab helper, so the persisted field and
        // PrefabTransformation read from the same state.
        get => _prefabHelper.PrefabMatrixStrData;
        set => _prefabHelper.PrefabMatrixStrData = value;
    }

    /// <summary>
    /// Локальная матрица трансформации.
    /// </summary>
    public ISpaceItemMatrix3d PrefabTransformation => _prefabHelper.LocalPrefabTransformation;
    
    /// <inheritdoc />
    public override IDbGraphic? Db3dView => _prefabHelper.Resolve3dView(DbGraphicRef, DbPrefabRef);
    
    /// <inheritdoc />
    IDbSpace? IDbSpaceProvider.Space => _prefabHelper.GetSpace(this, DbPrefabRef);

    /// <summary>
    /// Места для корректной работы с префабом.
    /// </summary>
    private readonly PrefabHelper _prefabHelper = new();
}

/// <summary>
/// Комбинированный базовый класс для соединителей с давлением и материалом.
/// </summary>
public abstract class DbMaterialPipingDevice : DbPressurePipingDevice
{
    /// <summary>
    /// Материал.
    /// </summary>
    [PropertyOrder(201)]
    [DataFieldPrimitive(Text = PipingDBLocalizationDictionary.Материал, Category = PlatformLocalizationDictionary.Размеры, DefaultValue = WsPipeMaterial.Steel, TypeConverter = typeof(DbPipe.PipeMaterialValuesConverter))]
    public WsPipeMaterial PipeMaterial { get; set; }
}

/*
 * Adapts grip data from a swappable provider to the CAD interop grip interface. It converts
 * between CAD points and unit-aware positions using the current dwg scale. It also turns the
 * pixel-based grip scale into meters before passing it on. Every property and draw call fetches
 * fresh grip data from the provider, so nothing about the grip is cached here. Both draw paths
 * wrap the platform context together with the shared database provider and dwg view data before
 * delegating to that grip data. With creates a copy that shares these three collaborators but uses
 * a different provider.
 */
using Eldeza.CadGeometryConverters;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Позволяет корректно отрисовать зависящие от dwg scale grip'ы при проекциях.
/// </summary>
public sealed class CustomGripDataMediator : Prisarix.CadInterop.CustomGrip.ICustomGripData
{
    /// <summary>
    /// Множитель, с которым должен отрисоваться grip (пиксели привязки grip'а измеряются по умолчанию в пикселях, а
    /// рисовать их надо в мировом пространстве).
    /// </summary>
    private const double PixelToMeterConversionCoefficient = 0.1;

    /// <summary>
    /// Поставщик базы данных объекта.
    /// </summary>
    private readonly IEntityDatabaseProvider _databaseProvider;

    /// <summary>
    /// Данные вида dwg.
    /// </summary>
    private readonly IDataCacheEntry<ISpaceDwgViewData> _dwgViewDataEntry;

    /// <summary>
    /// Создатель контекстов отрисовки для визуализации.
    /// </summary>
    private readonly IConcurrentGiDrawForVisualisationCreator _giDrawForVisualisationCreator;

    /// <inheritdoc cref="CustomGripDataProvider"/>
    internal CustomGripDataMediator(
        ICustomGripDataProvider customGripDataProvider,
        IEntityDatabaseProvider databaseProvider,
        IConcurrentGiDrawForVisualisationCreator giDrawForVisualisationCreator,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
    {
        // All four dependencies are checked once here; the private copy constructor relies on
        // these checks and skips its own.
        Guard.ThrowIf.Argument.IsNull(customGripDataProvider);
        Guard.ThrowIf.Argument.IsNull(databaseProvider);
        Guard.ThrowIf.Argument.IsNull(giDrawForVisualisationCreator);
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry);
        CustomGripDataProvider = customGripDataProvider;
        _databaseProvider = databaseProvider;
        _dwgViewDataEntry = dwgViewDataEntry;
        _giDrawForVisualisationCreator = giDrawForVisualisationCreator;
    }

    /// <inheritdoc cref="With(ICustomGripDataProvider)"/>
    private CustomGripDataMediator(CustomGripDataMediator mediator, ICustomGripDataProvider customGripDataProvider)
    {
        // Only the provider changes; With has already rejected a null provider, and the other
        // fields come from a mediator that passed the public constructor's guards.
        CustomGripDataProvider = customGripDataProvider;
        _dwgViewDataEntry = mediator._dwgViewDataEntry;
        _databaseProvider = mediator._databaseProvider;
        _giDrawForVisualisationCreator = mediator._giDrawForVisualisationCreator;
    }

    /// <summary>
    /// Текущие grip данные.
    /// </summary>
    public ICustomGripData CustomGripData => CustomGripDataProvider.GetGripData();

    /// <summary>
    /// Поставщик grip данных.
    /// </summary>
    public ICustomGripDataProvider CustomGripDataProvider { get; }

    /// <inheritdoc cref="ICustomGripData.IsViewportSpecificGraphics"/>
    public bool IsViewportSpecificGraphics => CustomGripData.IsViewportSpecificGraphics;

    /// <inheritdoc cref="ICustomGripData.GripPoint"/>
    public CadPoint3D GripPoint => CustomGripData.GripPoint.ToCadPoint((double)_dwgViewDataEntry.GetDwgScaleOrDefault());

    /// <summary>
    /// Сконструировать новый медиатор с обновлёнными данными.
    /// </summary>
    /// <param name="customGripDataProvider">Обновлённые данные производителя данных.</param>
    /// <returns>Новый медиатор.</returns>
    public CustomGripDataMediator With(ICustomGripDataProvider customGripDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(customGripDataProvider);
        return new CustomGripDataMediator(this, customGripDataProvider);
    }

    /// <inheritdoc cref="ICustomGripData.GripWorldDraw"/>
    public void GripWorldDraw(
        Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw,
        ObjectId entityId,
        GripDrawType drawType,
        CadPoint3D? cursorPoint,
        double gripScale)
    {
        Guard.ThrowIf.Argument.IsNull(giWorldDraw);
        // The scale is read on each draw call rather than stored, so a change in the dwg view data
        // is picked up on the next redraw.
        var dwgScale = _dwgViewDataEntry.GetDwgScaleOrDefault();
        // The grip data draws into this wrapper, which carries the database provider and dwg view
        // data alongside the platform draw context.
        var giExtraData = _giDrawForVisualisationCreator.CreateWorldDrawWithoutProjection(
            giWorldDraw,
            _databaseProvider,
            _dwgViewDataEntry);
        // A null cursor stays null; otherwise the CAD point is scaled into a position with the
        // same dwg scale that GripPoint uses.
        var position3DCursorPoint = cursorPoint?.ToPoint((double)dwgScale);
        // Unlike the viewport path, this value is not multiplied by the viewport's meters per
        // pixel. For example, gripScale 10 at dwg scale 100 gives 10 / 100 * 0.1 = 0.01 meters.
        var meterGripScale = gripScale / (double)dwgScale * PixelToMeterConversionCoefficient;
        var meterInPixel = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(meterGripScale);

        CustomGripData.GripWorldDraw(giExtraData, entityId, drawType, position3DCursorPoint, meterInPixel);
    }

    /// <inheritdoc cref="ICustomGripData.GripViewportDraw"/>
    public void GripViewportDraw(
        Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw,
        ObjectId entityId,
        GripDrawType drawType,
        CadPoint3D? cursorPoint,
        double gripScale)
    {
        Guard.ThrowIf.Argument.IsNull(giViewportDraw);
        var dwgScale = _dwgViewDataEntry.GetDwgScaleOrDefault();
        var giExtraData = _giDrawForVisualisationCreator.CreateViewportDrawWithoutProjection(
            giViewportDraw,
            _databaseProvider,
            _dwgViewDataEntry);
        var position3DCursorPoint = cursorPoint?.ToPoint((double)dwgScale);
        // This is the pixel count per drawing unit, sampled at the origin, along the viewport's X
        // and Y axes.
        var pixelInMeter = giViewportDraw.Viewport().GetNumPixelsInUnitSquare(CadPoint3D.Zero, false);
        // Taking the larger pixel density gives the smaller size of one pixel in units. For
        // example, X = 50 and Y = 40 give 1 / 50 = 0.02.
        var meterInPixel = 1 / Math.Max(pixelInMeter.X, pixelInMeter.Y);
        // Continuing that example, gripScale 10 at dwg scale 100 gives 10 / 100 * 0.1 * 0.02 =
        // 0.0002 meters. This keeps the grip's on-screen size steady as the view zooms.
        var meterGripScale = gripScale / (double)dwgScale * PixelToMeterConversionCoefficient * meterInPixel;
        var meter = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(meterGripScale);

        CustomGripData.GripViewportDraw(giExtraData, entityId, drawType, position3DCursorPoint, meter);
    }
}

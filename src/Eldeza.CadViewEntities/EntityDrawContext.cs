using Eldeza.CadPlatform;
using Eldeza.CadViewEntities.Layers;
using Eldeza.MeshDecimation;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Контекст отрисовки объекта.
/// </summary>
/// <param name="EntityDrawKind">Вид отрисовки.</param>
/// <param name="Precision">Точность отрисовки.</param>
/// <param name="LayerRenderKindProvider">Поставщик стратегий вывода объекта по слоям.</param>
public readonly record struct EntityDrawContext(EntityDrawKind EntityDrawKind,
                                                PrecisionRange Precision,
                                                ILayerRenderKindProvider LayerRenderKindProvider)
{
    /// <inheritdoc cref="EntityDrawKindExtensions.IsRealObject"/>
    public bool IsRealObject() =>
        EntityDrawKind.IsRealObject();

    /// <inheritdoc cref="EntityDrawKindExtensions.IsNotRealObject"/>
    public bool IsNotRealObject() =>
        EntityDrawKind.IsNotRealObject();

    /// <inheritdoc cref="ILayerRenderKindProvider.GetLayerRenderKind"/>
    public LayerRenderKind GetLayerRenderKind(LayerVisibilityState layerVisibilityState) =>
        LayerRenderKindProvider.GetLayerRenderKind(layerVisibilityState);

    /// <summary>
    /// Создать контекст отрисовки для dwg экспорта.
    /// </summary>
    /// <returns>Контекст отрисовки для dwg экспорта.</returns>
    public static EntityDrawContext DwgExport() =>
        Export(DrawableLayerRenderKindProvider.Instance);

    /// <summary>
    /// Создать контекст отрисовки для печати.
    /// </summary>
    /// <returns>Контекст отрисовки для печати.</returns>
    public static EntityDrawContext Plotting() =>
        Export(PrintableLayerRenderKindProvider.Instance);

    /// <summary>
    /// Создать контекст отрисовки для визуализации.
    /// </summary>
    /// <param name="precisionRange">Диапазон точности отрисовки.</param>
    /// <returns>Контекст отрисовки для визуализации.</returns>
    public static EntityDrawContext Visualization(PrecisionRange precisionRange) =>
        new(EntityDrawKind.RealObjectForVisualisation, precisionRange, DrawableLayerRenderKindProvider.Instance);

    /// <summary>
    /// Создать контекст отрисовки для экспорта.
    /// </summary>
    /// <param name="layerRenderKindProvider">Поставщик стратегий выводов по слоям.</param>
    /// <returns>Контекст отрисовки для экспорта.</returns>
    private static EntityDrawContext Export(ILayerRenderKindProvider layerRenderKindProvider) =>
        new(EntityDrawKind.RealObjectForExport, PrecisionRange.MinRange, layerRenderKindProvider);
}

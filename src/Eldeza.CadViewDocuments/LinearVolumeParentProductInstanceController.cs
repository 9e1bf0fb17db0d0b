using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Представляет собой класс для управления отображением объёмов транспортировки и геометрии экземпляра базовой сборки 
/// </summary>
internal sealed class LinearVolumeParentProductInstanceController
{
    /// <summary>
    /// Null when the volume has no parent product instance.
    /// </summary>
    private readonly IDataCacheEntry<IProductInstanceData>? _productInstanceDataCacheEntry;

    public LinearVolumeParentProductInstanceController(IDataCacheEntry<IProductInstanceData>? productInstanceDataCacheEntry)
    {
        _productInstanceDataCacheEntry = productInstanceDataCacheEntry;
    }

    /// <summary>
    /// Возвращает значение, определяющее 
    /// содержит ли экземпляр базовой сборки вложенную сборку или геометрию.
    /// </summary>
    /// <returns>true, если содержит вложенную сборку или геометрию, иначе - false.</returns>
    public bool ContainsNestedProductInstanceWithGraphic()
    {
        var productInstanceData = _productInstanceDataCacheEntry?.GetData();
        if (productInstanceData == null)
        {
            return false;
        }

        return productInstanceData.NestedInstancesData
            .ToReadOnly()
            .Any(instance =>
            {
                return ContainsStaticOrParametricGraphic(instance);
            });
    }

    private static bool ContainsStaticOrParametricGraphic(IDataCacheEntry<IProductInstanceData> productInstanceDataCacheEntry)
    {
        // A nested entry whose data is not available is counted as having no graphic.
        if (!productInstanceDataCacheEntry.TryGetData(out var productInstanceData))
        {
            return false;
        }

        return productInstanceData.DrawableFamiliesData
            .ToReadOnly()
            .Any(drawableFamilyData =>
            {
                return IsStaticOrParametricGraphic(drawableFamilyData);
            });

    }

    /// <summary>
    /// True for any family entry whose data is an IGraphic, which covers both static and parametric
    /// graphic.
    /// </summary>
    private static bool IsStaticOrParametricGraphic(IDataCacheEntry<IDrawableFamilyData> drawableFamilyData)
    {
        return drawableFamilyData.IsEntryOfDrawableFamilyData<IGraphic>();
    }
}

/*
 * Builds cached data for graphic-symbol families by delegating to a graphic-symbol data factory.
 * The factory receives read access to both the product-instance and bound-product-instance caches
 * along with the symbol. The inherited base stores the result keyed by family id, and concrete
 * subclasses only fix the symbol and data types.
 */
using JetBrains.Annotations;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;

internal abstract class ConcurrentGraphicSymbolByTemplateDrawableDataCacheController<TGraphicSymbol, TGraphicSymbolData>:
    ConcurrentFamilyByTemplateDrawableDataCacheControllerBase<TGraphicSymbol, TGraphicSymbolData>
    where TGraphicSymbol : class, IGraphicSymbol
    where TGraphicSymbolData : class, IGraphicSymbolData
{
    
    private readonly IConcurrentCacheAccess<IProductInstanceData> _productInstanceDataCacheAccess;
    private readonly IConcurrentCacheAccess<IBoundProductInstanceData> _boundProductInstanceDataCacheAccess;
    private readonly IConcurrentGraphicSymbolDataFactory<TGraphicSymbol, TGraphicSymbolData> _graphicSymbolDataFactory;

    /// <summary>
    /// Takes the bound-instance cache access last, whereas the element subclass constructor takes
    /// it first.
    /// </summary>
    protected ConcurrentGraphicSymbolByTemplateDrawableDataCacheController(IConcurrentCacheAccess<IProductInstanceData> productInstanceDataCacheAccess, IConcurrentDataCacheInternal<TGraphicSymbolData> graphicSymbolDataCache, IConcurrentGraphicSymbolDataFactory<TGraphicSymbol, TGraphicSymbolData> graphicSymbolDataFactory, IConcurrentCacheAccess<IBoundProductInstanceData> boundProductInstanceDataCacheAccess)
        :base(graphicSymbolDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(boundProductInstanceDataCacheAccess);
        Guard.ThrowIf.Argument.IsNull(productInstanceDataCacheAccess);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolDataCache);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolDataFactory);
        _productInstanceDataCacheAccess = productInstanceDataCacheAccess;
        _graphicSymbolDataFactory = graphicSymbolDataFactory;
        _boundProductInstanceDataCacheAccess = boundProductInstanceDataCacheAccess;
    }

    [MustUseReturnValue]
    protected override TGraphicSymbolData CreateFamilyData(TGraphicSymbol family)
    {
        Guard.ThrowIf.Argument.IsNull(family);
        // The factory receives the bound-instance access before the product-instance access, the
        // reverse of this constructor's parameter order. Keep the two from being swapped when
        // either signature changes.
        return _graphicSymbolDataFactory.CreateGraphicSymbolData(_boundProductInstanceDataCacheAccess, _productInstanceDataCacheAccess, family);
    }
}

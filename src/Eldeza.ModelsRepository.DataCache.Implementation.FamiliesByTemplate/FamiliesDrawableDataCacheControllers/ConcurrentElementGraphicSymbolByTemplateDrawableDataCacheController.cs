/*
 * Binds the graphic-symbol cache controller to element graphic symbols. Element symbol data is
 * built by the element graphic-symbol factory and stored in the element graphic-symbol data cache.
 * All building and pushing logic lives in the generic base classes.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentElementGraphicSymbolByTemplateDrawableDataCacheController:
    ConcurrentGraphicSymbolByTemplateDrawableDataCacheController<IElementGraphicSymbol, IElementGraphicSymbolData>
{
    /// <summary>
    /// Hands the four dependencies to the base constructor in a different order, with the
    /// bound-instance cache access moved last. Any reordering here has to follow the base
    /// signature, not this one.
    /// </summary>
    public ConcurrentElementGraphicSymbolByTemplateDrawableDataCacheController(IConcurrentCacheAccess<IBoundProductInstanceData> boundInstanceDataAccess, IConcurrentCacheAccess<IProductInstanceData> productInstanceDataCacheAccess, IConcurrentDataCacheInternal<IElementGraphicSymbolData> graphicSymbolDataCache, IConcurrentGraphicSymbolDataFactory<IElementGraphicSymbol, IElementGraphicSymbolData> graphicSymbolDataFactory)
        : base(productInstanceDataCacheAccess, graphicSymbolDataCache, graphicSymbolDataFactory, boundInstanceDataAccess)
    {
        Guard.ThrowIf.Argument.IsNull(boundInstanceDataAccess);
        Guard.ThrowIf.Argument.IsNull(productInstanceDataCacheAccess);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolDataCache);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolDataFactory);
    }
}

/*
 * Pairs basic product instance data with the fragments loaded for it, exposing the pair as
 * drawable data with no inner cache entries and with the basic data's grips.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer;

internal sealed class ProductInstanceDrawingData : IProductInstanceDrawingData, IDrawableObjectData, IDataWithInnerEntries
{
    public ProductInstanceDrawingData(IProductInstanceData data, IProductInstanceLoadedFragments fragments)
    {
        Guard.ThrowIf.Argument.IsNull(fragments);
        Guard.ThrowIf.Argument.IsNull(data);

        Basic = data;
        Fragments = fragments;
    }

    public IProductInstanceData Basic { get; }
    public IProductInstanceLoadedFragments Fragments { get; }

    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Array.Empty<IDataCacheEntry<object>>();

    /// <summary>
    /// Grips are read from the basic data on each access rather than stored here.
    /// </summary>
    public IReadOnlyList<IDataCacheEntry<GripGroup>> Grips => Basic.Grips;
}

using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataCache.Synchronization;

/// <summary>
/// A cache that fills its entries for the views a drawing opens with, before they are drawn
/// (Eldeza.Editor.Basic.Reactors's open-drawing-view command handler calls every registered one, in list order).
/// </summary>
public interface IConcurrentOnOpenDrawingViewCacheSynchronizer
{
    /// <summary>
    /// Makes sure the cache holds entries for the given views; entries already present are kept.
    /// </summary>
    void EnsureCacheCreated(ConstantList<ViewId> viewIds);
}

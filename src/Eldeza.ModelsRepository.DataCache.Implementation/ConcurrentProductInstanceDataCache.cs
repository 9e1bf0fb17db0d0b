/*
 * Concurrent data cache for IProductInstanceData that overrides IsDataSame to compare inner cache
 * entries.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Prisarix.Common.Guard;
namespace Eldeza.ModelsRepository.DataCache.Implementation;
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInstanceDataCache : ConcurrentDataCache<IProductInstanceData>
{
    public ConcurrentProductInstanceDataCache(IConcurrentEventPublisher eventPublisher)
        : base(eventPublisher)
    {
        ThrowIf.Argument.IsNull(eventPublisher);
    }

    #region Override Methods

    /// <summary>
    /// Two values count as the same when their InnerCacheEntries match element by element, in
    /// order, using default equality, so [a, b] and [b, a] differ.
    /// </summary>
    protected override bool IsDataSame(IProductInstanceData oldData, IProductInstanceData newData)
    {
        ThrowIf.Argument.IsNull(newData);
        ThrowIf.Argument.IsNull(oldData);
        return oldData.InnerCacheEntries.SequenceEqual(newData.InnerCacheEntries);
    }
    #endregion
}

/*
 * Looks up product instance data by id in a shared concurrent data cache and returns null when the
 * cache holds no entry for that id; the explicit interface member only forwards to the public
 * method.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadManualTraceRouting.Commands
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentProductInstanceDataProvider : IConcurrentProductInstanceDataProvider
    {
        private readonly IConcurrentDataCache<IProductInstanceData> _productInstanceDataCache;

        public ConcurrentProductInstanceDataProvider(IConcurrentDataCache<IProductInstanceData> productInstanceDataCache)
        {
            Guard.ThrowIf.Argument.IsNull(productInstanceDataCache, nameof(productInstanceDataCache));

            _productInstanceDataCache = productInstanceDataCache;
        }

        public IProductInstanceData? TryGetProductInstanceData(in ProductInstanceId productInstanceId)
        {
            // The typed id is converted to its untyped form to match the cache key, and a missing
            // entry short-circuits to null through the null-conditional call before GetData is
            // reached.
            return _productInstanceDataCache.GetCacheEntryOrNull(productInstanceId.AsUntyped())?.GetData();
        }

        IProductInstanceData? IConcurrentProductInstanceDataProvider.TryGetProductInstanceData(in ProductInstanceId productInstanceId)
        {
            return TryGetProductInstanceData(in productInstanceId);
        }
    }
}

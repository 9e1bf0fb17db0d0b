/*
 * Registers, per project lifetime scope, the fragment provider whose cached data is the
 * product-of-product-instance object itself, which the base class returns without conversion.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.ProductInstanceExplorer;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ProductInstanceExplorer;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductOfProductInstanceProvider : ConcurrentProductInstanceFragmentProvider<IProductOfProductInstance>
{
    public ConcurrentProductOfProductInstanceProvider(IConcurrentDataCacheWithCreation<IProductOfProductInstance> cache)
        : base(cache)
    {
        Guard.ThrowIf.Argument.IsNull(cache);
    }
}

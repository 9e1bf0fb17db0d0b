using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ServerUtils.CloningAdapters
{
    /// <summary>
    /// Built once per project lifetime scope from every registered strategy.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentClonedSpaceObjectAdapter : IConcurrentClonedSpaceObjectAdapter
    {
        private readonly ConstantDictionary<DataTypeId, IConcurrentClonedSpaceObjectAdapterStrategy> _cloningStrategies;

        public ConcurrentClonedSpaceObjectAdapter(
                IReadOnlyList<IConcurrentClonedSpaceObjectAdapterStrategy> cloningStrategies)
        {
            Guard.ThrowIf.Argument.IsNull(cloningStrategies, nameof(cloningStrategies));
            // Strategies are looked up by the DataTypeId each one reports, so every strategy must
            // report a distinct id.
            _cloningStrategies = cloningStrategies.ToConstantDictionary(strategy => strategy.DataTypeId);
        }
    }
}

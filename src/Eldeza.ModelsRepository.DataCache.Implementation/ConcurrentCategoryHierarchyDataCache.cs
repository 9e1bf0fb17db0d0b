/*
 * ConcurrentDataCache for CategoryHierarchy, created once per matching project lifetime scope. Its
 * only change to the base class is how old and new data are compared.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentCategoryHierarchyDataCache : ConcurrentDataCache<CategoryHierarchy>
    {
        public ConcurrentCategoryHierarchyDataCache(
            IConcurrentEventPublisher eventPublisher)
            : base(eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        }

        /// <summary>
        /// Treats two hierarchies as the same when CategoryHierarchy.Equals says so; both arguments
        /// must be non-null or the guards throw.
        /// </summary>
        protected override bool IsDataSame(
            CategoryHierarchy oldData,
            CategoryHierarchy newData)
        {
            Guard.ThrowIf.Argument.IsNull(newData, nameof(newData));
            Guard.ThrowIf.Argument.IsNull(oldData, nameof(oldData));

            return oldData.Equals(newData);
        }
    }
}

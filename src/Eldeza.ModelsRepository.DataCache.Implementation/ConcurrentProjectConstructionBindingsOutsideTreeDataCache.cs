/*
 * Mirrors the product variant for project construction bindings data. There is one instance per
 * project-tagged lifetime scope, and unchanged data is detected through the data type's own
 * Equals.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Constructions;
using EventBroker;
using Guard;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectConstructionBindingsOutsideTreeDataCache
	: ConcurrentDataCache<ProjectConstructionBindingsOutsideTreeData>
{
	public ConcurrentProjectConstructionBindingsOutsideTreeDataCache(IConcurrentEventPublisher eventPublisher)
		: base(eventPublisher)
	{
		Guard.ThrowIf.Argument.IsNull(eventPublisher);
	}

	protected override bool IsDataSame(ProjectConstructionBindingsOutsideTreeData oldData, ProjectConstructionBindingsOutsideTreeData newData)
	{
		// A null on either side throws instead of counting as different data.
		Guard.ThrowIf.Argument.IsNull(oldData);
		Guard.ThrowIf.Argument.IsNull(newData);

		return oldData.Equals(newData);
	}
}

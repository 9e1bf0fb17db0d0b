/*
 * Adapts the generic concurrent cache to product construction bindings data. The container keeps
 * one instance per project-tagged lifetime scope, and the data's own Equals decides when two
 * values are the same.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Constructions;
using EventBroker;
using Guard;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductConstructionBindingsOutsideTreeDataCache
	: ConcurrentDataCache<ProductConstructionBindingsOutsideTreeData>
{
	public ConcurrentProductConstructionBindingsOutsideTreeDataCache(IConcurrentEventPublisher eventPublisher)
		: base(eventPublisher)
	{
		// Runs only after base(eventPublisher) has finished, so the base constructor receives a
		// null publisher before this check can throw.
		Guard.ThrowIf.Argument.IsNull(eventPublisher);
	}

	protected override bool IsDataSame(ProductConstructionBindingsOutsideTreeData oldData, ProductConstructionBindingsOutsideTreeData newData)
	{
		Guard.ThrowIf.Argument.IsNull(oldData);
		Guard.ThrowIf.Argument.IsNull(newData);

		return oldData.Equals(newData);
	}
}

/*
 * Leader family builder for simple leaders: it closes the leader base over ISimpleLeader and
 * forwards the matching graphic-data cache access.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.BasicData.Leaders;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

/// <summary>
/// The container lifetime is declared here and tied to IProjectLifetimeTag.
/// </summary>
[InstancePerRequest(typeof (IProjectLifetimeTag))]
internal sealed class SimpleLeaderDrawableFamilyDataBuilder : LeaderDrawableFamilyDataBuilderBase<ISimpleLeader>
{
	public SimpleLeaderDrawableFamilyDataBuilder(IConcurrentCacheAccess<ILeaderGraphicData<ISimpleLeader>> graphicDataCacheAccess) : base(graphicDataCacheAccess)
	{
		// This runs after the base constructor call, which received the same argument.
		Guard.ThrowIf.Argument.IsNull(graphicDataCacheAccess!);
	}
}

/*
 * Shared base for leader family builders, fixing the cached graphic data type to
 * ILeaderGraphicData<TLeader>; the multiline, simple and slope builders derive from it.
 */
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

internal abstract class LeaderDrawableFamilyDataBuilderBase<TLeader> : SpecificPredefinedDrawableFamilyDataBuilder<TLeader, ILeaderGraphicData<TLeader>> where TLeader : class, ILeaderBase
{
	protected LeaderDrawableFamilyDataBuilderBase(IConcurrentCacheAccess<ILeaderGraphicData<TLeader>> graphicDataCacheAccess) : base(graphicDataCacheAccess)
	{
		// The base constructor has already run with this argument before this check.
		Guard.ThrowIf.Argument.IsNull(graphicDataCacheAccess!);
	}
}

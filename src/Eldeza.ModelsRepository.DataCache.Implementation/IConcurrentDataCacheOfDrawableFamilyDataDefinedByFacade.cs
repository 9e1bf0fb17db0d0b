namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	/// <summary>
	/// A project cache of one facade's drawable family data
	/// (<see cref="ConcurrentDrawableFamilyDataDefinedByFacadeCache{TFamilyData}"/>); the drawable
	/// family data cache handler collects all of them and keys each by its facade type.
	/// </summary>
	internal interface IConcurrentDataCacheOfDrawableFamilyDataDefinedByFacade : IConcurrentDataCache
	{
	}
}

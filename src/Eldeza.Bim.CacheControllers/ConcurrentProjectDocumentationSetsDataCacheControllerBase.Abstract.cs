using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers;

internal abstract partial class ConcurrentProjectDocumentationSetsDataCacheControllerBase<TSetData, TProjectData>
{
	/// <summary>
	/// Строит данные проекта из записей кэша комплектов документации, по одной на комплект, в порядке комплектов.
	/// </summary>
	protected abstract TProjectData CreateProjectData(ConstantList<IDataCacheEntry<TSetData>> setDataCacheEntries);
}

/*
 * Serves space DWG view data to the product data controller and reports
 * IReadOnlyProductSpaceDwgView as its DocumentType, so views of that type are routed here. Unlike
 * the other document accessors here, it implements the interface directly and reads from an
 * IConcurrentDataCacheWithCreation rather than an IConcurrentCacheAccess.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ViewDocuments;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.Bim.CacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSpaceViewDocumentDataCacheAccess : IConcurrentDocumentDataCacheAccess
{
	private readonly IConcurrentDataCacheWithCreation<ISpaceDwgViewData> _dataCache;

	public ConcurrentSpaceViewDocumentDataCacheAccess(IConcurrentDataCacheWithCreation<ISpaceDwgViewData> dataCache)
	{
		Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));
		this._dataCache = dataCache;
	}

	#region IConcurrentDocumentDataCacheAccess Members
	public Type DocumentType => typeof(IReadOnlyProductSpaceDwgView);

	public IDataCacheEntry<IViewData> GetOrAddDataCacheEntry(IViewDescription description)
	{
		Guard.ThrowIf.Argument.IsNull(description, nameof(description));
		// The entry is keyed by the description's Id converted with AsUntyped.
		return _dataCache.GetOrAddDataCacheEntry(description.Id.AsUntyped());
	}

	#endregion
}

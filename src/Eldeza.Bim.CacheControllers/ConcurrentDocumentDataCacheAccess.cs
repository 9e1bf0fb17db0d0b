/*
 * Adapts a typed concurrent cache access to the untyped IConcurrentDocumentDataCacheAccess
 * contract, so callers can fetch view data by description without knowing TCacheData. Subclasses
 * fix TCacheData and TDocument. DocumentType reports TDocument, and the product data controller
 * uses that value as a dictionary key to pick the right accessor for each view.
 */
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.Bim.CacheControllers;

internal abstract class ConcurrentDocumentDataCacheAccess<TCacheData, TDocument> : IConcurrentDocumentDataCacheAccess
	where TCacheData : class, IViewData
	where TDocument : class, IReadOnlyProductView
{
	private readonly IConcurrentCacheAccess<TCacheData> _cacheAccess;

	protected ConcurrentDocumentDataCacheAccess(IConcurrentCacheAccess<TCacheData> cacheAccess)
	{
		Guard.ThrowIf.Argument.IsNull(cacheAccess, nameof(cacheAccess));
		_cacheAccess = cacheAccess;
	}

	#region IConcurrentDocumentDataCacheAccess Members
	public Type DocumentType => typeof(TDocument);

	public IDataCacheEntry<IViewData> GetOrAddDataCacheEntry(IViewDescription description)
	{
		Guard.ThrowIf.Argument.IsNull(description, nameof(description));
		return _cacheAccess.GetOrAddDataCacheEntry(description.Id.AsUntyped());
	}
	#endregion
}

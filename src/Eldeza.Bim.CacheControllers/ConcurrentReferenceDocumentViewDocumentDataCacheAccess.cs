/*
 * Binds the generic document accessor to reference document views: entries come from the
 * IReferenceDocumentViewData cache, and DocumentType reports IReadOnlyReferenceDocumentView.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ViewDocuments;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentReferenceDocumentViewDocumentDataCacheAccess : ConcurrentDocumentDataCacheAccess<IReferenceDocumentViewData, IReadOnlyReferenceDocumentView>
{
	public ConcurrentReferenceDocumentViewDocumentDataCacheAccess(IConcurrentCacheAccess<IReferenceDocumentViewData> cacheAccess)
		: base(cacheAccess)
	{
		// The base constructor runs first and applies the same null check.
		Guard.ThrowIf.Argument.IsNull(cacheAccess, nameof(cacheAccess));
	}
}

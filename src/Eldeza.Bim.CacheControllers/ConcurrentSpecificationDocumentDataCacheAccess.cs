/*
 * Binds the generic document accessor to specification views: entries come from the
 * ISpecificationViewData cache, and DocumentType reports IReadOnlySpecificationView.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DataCacheControllers;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ViewDocuments;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSpecificationDocumentDataCacheAccess : ConcurrentDocumentDataCacheAccess<ISpecificationViewData, IReadOnlySpecificationView>
{
	public ConcurrentSpecificationDocumentDataCacheAccess(IConcurrentCacheAccess<ISpecificationViewData> cacheAccess)
		: base(cacheAccess)
	{
		// Repeats the null check that the base constructor has already made.
		Guard.ThrowIf.Argument.IsNull(cacheAccess, nameof(cacheAccess));
	}
}

/*
 * Derives a view's CategoryHierarchy from the catalog of its path by parsing category names out of
 * it with CatalogCategoryParser.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProductCategorization.Data;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using System.Collections.Immutable;

namespace Eldeza.Bim.CacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewCategoryHierarchyProvider : IConcurrentViewCategoryHierarchyProvider
{
	public CategoryHierarchy GetViewHierarchy(IViewPath viewPath)
	{
		Guard.ThrowIf.Argument.IsNull(viewPath, nameof(viewPath));
		var catalog = viewPath.Catalog;
		// An empty catalog short-circuits to a hierarchy with an empty category list, without
		// calling the parser.
		if(catalog.Length == 0)
			return new(ConstantList<CategoryName>.Empty);
		var categories = CatalogCategoryParser.ExtractCategories(catalog);
		// The parsed categories are converted into a constant list for the hierarchy.
		return new(categories.ToConstantList());
	}
}

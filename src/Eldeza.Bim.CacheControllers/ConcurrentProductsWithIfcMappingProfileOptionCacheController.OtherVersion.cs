/*
 * Builds IFC mapping profile data directly from the descriptions, with no cache access: for each
 * selected product it records the id, the product name and the set of IFC schema versions whose
 * profiles own at least one class translation rule. ConfigureRouter selects these product
 * descriptions, and CreateData turns them into ProductsWithIfcMappingProfileData.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.RepositoryDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.IfcMapping;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Bim.CacheControllers;

[RepositoryDataCacheController]
[SuppressMessage(
	"Performance",
	"CA1859:Use concrete types when possible for improved performance",
	Justification = "An issue with serviceable analyzer.")]
internal sealed class ConcurrentProductsWithIfcMappingProfileOptionCacheController :
	IConcurrentRepositoryCacheController<IReadOnlyCollection<IProductWithIfcMappingProfileDescription>,
		IProductsWithIfcMappingProfileData>
{
	public IProductsWithIfcMappingProfileData CreateData(
		IReadOnlyCollection<IProductWithIfcMappingProfileDescription> data)
	{
		Guard.ThrowIf.Argument.IsNull(data);

		ConstantList<IfcMappingProfileProductData> list = data
			.Select((description) =>
			{
				// Ids of the versioned profiles that own at least one class translation rule; the
				// hash set makes the per-profile check below a constant-time lookup.
				var versionedProfileIdsWithRules = description.ClassTranslationRules
					.Select(rule => rule.OwningVersionedProfileId)
					.ToHashSet();
				// Keeps only profiles whose FamilyId is among those owners: rules owned by profile
				// A, with profiles A (version X) and B (version Y), give {X}. A product with no
				// rules gets an empty set.
				ConstantSet<IfcVersion> ifcVersions = description.SchemaVersionProfiles
					.Where((profile) => versionedProfileIdsWithRules.Contains(profile.FamilyId))
					.Select(profile => profile.SchemaVersion)
					.ToConstantSet();
				return new IfcMappingProfileProductData(
					new(description.Id), description.ProductName.Name, ifcVersions);
			})
			.ToConstantList();

		return new ProductsWithIfcMappingProfileData(list);
	}

	public IRepositoryDescriptionRouter<IReadOnlyCollection<IProductWithIfcMappingProfileDescription>> ConfigureRouter(
		IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router);

		return router
			.With(selector => selector.SelectProducts<IProductWithIfcMappingProfileDescription>())
			.SelectLightweight(data => data.Item1);
	}
}

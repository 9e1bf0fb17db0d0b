/*
 * Bundles the outdated connection-point results and the outdated mesh results for products into
 * one record.
 */
using System.Collections.Immutable;

namespace Eldeza.ModelsRepository.DataCache.OldFamilies
{
	public sealed record ProductsWithOldFamilies(
		IProductsWithOldConnectionPointsData ProductsWithOldConnectionPointsData,
		IProductsWithOldMeshesData ProductsWithOldMeshesData);
}

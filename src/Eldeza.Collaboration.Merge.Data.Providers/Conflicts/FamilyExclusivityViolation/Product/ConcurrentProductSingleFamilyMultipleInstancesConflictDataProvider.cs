/*
 * Builds the data for a conflict in which one product sits in several families. The product is
 * looked up once, and each family id the conflict lists is turned into family data. The result is
 * the product plus a constant list of families.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;

using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.Product;

/// <summary>
/// Scoped to the merge session, so calls in one session share this instance and its two providers.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentProductSingleFamilyMultipleInstancesConflictDataProvider :
    IConcurrentSpecificMergeConflictDataProvider<ProductSingleFamilyMultipleInstancesConflict,
        ProductSingleFamilyMultipleInstancesConflictData>
{
    private readonly IConcurrentProductDataProvider _productDataProvider;
    private readonly IConcurrentFamilyDataProvider _familyDataProvider;

    public ConcurrentProductSingleFamilyMultipleInstancesConflictDataProvider(
        IConcurrentProductDataProvider productDataProvider,
        IConcurrentFamilyDataProvider familyDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyDataProvider, nameof(familyDataProvider));
        Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));

        _productDataProvider = productDataProvider;
        _familyDataProvider = familyDataProvider;
    }

    public ProductSingleFamilyMultipleInstancesConflictData
        GetData(IMergeRepositoryReadAccess readAccess, ProductSingleFamilyMultipleInstancesConflict conflict)
    {
        // Both inputs are checked before the product or any family is read.
        Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        // The family list is produced by projecting FamilyIds through the family provider, one
        // lookup per id. For example, ids A, B and C give three family lookups and a three-item
        // list next to the single product lookup.
        return new ProductSingleFamilyMultipleInstancesConflictData(
            _productDataProvider.GetData(conflict.ProductId, readAccess.RepositoryAccess),
            conflict.FamilyIds
                .ToConstantList(
                    familyId => _familyDataProvider.GetData(familyId, readAccess.RepositoryAccess)));
    }
}

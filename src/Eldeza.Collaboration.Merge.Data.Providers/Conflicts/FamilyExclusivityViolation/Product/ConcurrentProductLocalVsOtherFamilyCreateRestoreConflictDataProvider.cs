/*
 * Builds the data for a create-restore conflict between a product's local family and another
 * family. The product and both families are looked up in the repository, and the conflict's
 * RestoredUsedInLocal value is carried over as is.
 */
using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;
using Eldeza.Collaboration.Merge.Data.Providers.Family;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;

using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.Product;

/// <summary>
/// One instance lives per merge-session lifetime scope and is shared by all calls in that session.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentProductLocalVsOtherFamilyCreateRestoreConflictDataProvider :
    IConcurrentSpecificMergeConflictDataProvider<ProductLocalVsOtherFamilyCreateRestoreConflict,
        ProductLocalVsOtherFamilyCreateRestoreConflictData>
{
    private readonly IConcurrentProductDataProvider _productDataProvider;
    private readonly IConcurrentFamilyDataProvider _familyDataProvider;

    public ConcurrentProductLocalVsOtherFamilyCreateRestoreConflictDataProvider(
        IConcurrentProductDataProvider productDataProvider,
        IConcurrentFamilyDataProvider familyDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyDataProvider, nameof(familyDataProvider));
        Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));
        
        _productDataProvider = productDataProvider;
        _familyDataProvider = familyDataProvider;
    }

    public ProductLocalVsOtherFamilyCreateRestoreConflictData GetData(
        IMergeRepositoryReadAccess readAccess,
        ProductLocalVsOtherFamilyCreateRestoreConflict conflict)
    {
        // A null conflict or read access throws before any repository lookup is made.
        Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        // The three lookups run in argument order: product, local family, other family.
        // RestoredUsedInLocal is passed straight from the conflict without any lookup.
        return new ProductLocalVsOtherFamilyCreateRestoreConflictData(
            _productDataProvider.GetData(conflict.ProductId, readAccess.RepositoryAccess),
            _familyDataProvider.GetData(conflict.LocalFamilyId, readAccess.RepositoryAccess),
            _familyDataProvider.GetData(conflict.OtherFamilyId, readAccess.RepositoryAccess),
            conflict.RestoredUsedInLocal);
    }
}

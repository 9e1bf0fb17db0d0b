/*
 * Builds the data for a conflict in which one product is created against a local family and,
 * concurrently, against another family. It looks up the product and both families in the
 * repository and packs the three results together.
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
/// The container shares one instance per merge-session lifetime scope, so every conflict in a
/// session uses the same two lookup providers.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentProductLocalVsOtherFamilyCreateCreateConflictDataProvider :
    IConcurrentSpecificMergeConflictDataProvider<ProductLocalVsOtherFamilyCreateCreateConflict,
        ProductLocalVsOtherFamilyCreateCreateConflictData>
{
    private readonly IConcurrentProductDataProvider _productDataProvider;
    private readonly IConcurrentFamilyDataProvider _familyDataProvider;

    public ConcurrentProductLocalVsOtherFamilyCreateCreateConflictDataProvider(
        IConcurrentProductDataProvider productDataProvider,
        IConcurrentFamilyDataProvider familyDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyDataProvider, nameof(familyDataProvider));
        Guard.ThrowIf.Argument.IsNull(productDataProvider, nameof(productDataProvider));

        _productDataProvider = productDataProvider;
        _familyDataProvider = familyDataProvider;
    }

    public ProductLocalVsOtherFamilyCreateCreateConflictData
        GetData(IMergeRepositoryReadAccess readAccess, ProductLocalVsOtherFamilyCreateCreateConflict conflict)
    {
        // Both inputs are checked before any lookup; each lookup then reads through
        // readAccess.RepositoryAccess.
        Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        // Arguments are evaluated left to right: the product, then the local family, then the
        // other family. The data object takes them in that order, so swapping the two family lines
        // would swap local and other.
        return new ProductLocalVsOtherFamilyCreateCreateConflictData(
            _productDataProvider.GetData(conflict.ProductId, readAccess.RepositoryAccess),
            _familyDataProvider.GetData(conflict.LocalFamilyId, readAccess.RepositoryAccess),
            _familyDataProvider.GetData(conflict.OtherFamilyId, readAccess.RepositoryAccess));
    }
}

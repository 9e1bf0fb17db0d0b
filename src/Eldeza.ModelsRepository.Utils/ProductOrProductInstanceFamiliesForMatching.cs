/*
 * Checks required families against a single filter's facade id set, tied to an id that may name
 * either a product instance or a product. Matching needs only the set. Reporting also resolves a
 * display name for the filter through the repository, and the names of the missing families from
 * the source product.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.Utils;

internal sealed class ProductOrProductInstanceFamiliesForMatching : IFamiliesForMatching
{
    public ProductOrProductInstanceFamiliesForMatching(
        InstanceId instanceId,
        ConstantSet<FamilyFacadeId> familiesInSingleInstanceFilter
    )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized( familiesInSingleInstanceFilter.IsValid );
        _familiesInSingleInstanceFilter = familiesInSingleInstanceFilter;
        _instanceId = instanceId;
    }

    /// <summary>
    /// Returns the stored set itself, so the result is what was passed to the constructor.
    /// </summary>
    public ConstantSet<FamilyFacadeId> ToConstantSet() => _familiesInSingleInstanceFilter;

    public bool DoesMatchRequiredFamilies(
        ConstantSet<FamilyFacadeId> requiredFamilies
    )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(requiredFamilies.IsValid);
        return CollectMismatches(requiredFamilies).IsEmpty();
    }

    public ConstantList<FamiliesMismatchInfo> GetFamilyMismatchesInfo(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct requiredFamiliesSource,
        ConstantSet<FamilyFacadeId> requiredFamilies
    )
    {
        Guard.ThrowIf.Argument.IsNull(requiredFamiliesSource);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsStructNotInitialized(requiredFamilies.IsValid);

        var missingFamilyIds = CollectMismatches(requiredFamilies);
        // When the id matches neither a product instance nor a product, the result is empty even
        // if families are missing, so DoesMatchRequiredFamilies can be false while this list is
        // empty.
        if (!TryGetFilterName(readAccess, out var filterName))
            return ConstantList<FamiliesMismatchInfo>.Empty;

        var familyNames = FamilyNamesCollector.CollectSortedFamilyNames(requiredFamiliesSource, missingFamilyIds);
        return familyNames.Count != 0
            ? ConstantList.Create(new FamiliesMismatchInfo(filterName, familyNames))
            : ConstantList<FamiliesMismatchInfo>.Empty;
    }

    /// <summary>
    /// The product instance lookup is tried first, so an id that resolves as both is named as the
    /// instance, with its sequence number.
    /// </summary>
    private bool TryGetFilterName(IRepositoryReadAccess readAccess, out string filterName)
    {
        if (readAccess.TryGetProductInstance(new ProductInstanceId(_instanceId), out var productInstance))
        {
            filterName = productInstance.Id.GetProductInstanceNameWithSequenceNumber(
                productInstance.GetProductInstanceName());
            return true;
        }
        if (readAccess.TryGetProduct(new ProductId(_instanceId), out var product))
        {
            filterName = product.GetProductName();
            return true;
        }
        filterName = string.Empty;
        return false;
    }

    /// <summary>
    /// Keeps the iteration order of requiredFamilies and turns the result into an array so the
    /// filter runs only once. For a filter set {1, 2} and required {2, 3}, the result is [3].
    /// </summary>
    private IReadOnlyList<FamilyFacadeId> CollectMismatches(ConstantSet<FamilyFacadeId> requiredFamilies) =>
        requiredFamilies
          .Where(k => !_familiesInSingleInstanceFilter.Contains(k))
          .ToArray();

    private readonly InstanceId _instanceId;
    private readonly ConstantSet<FamilyFacadeId> _familiesInSingleInstanceFilter;
}

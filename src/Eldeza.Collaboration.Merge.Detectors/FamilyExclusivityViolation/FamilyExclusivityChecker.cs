/*
 * Decides whether a family-exclusivity violation no longer holds in the current repository state,
 * for either a product or one of its views. Each public check returns true when the product is not
 * available, or when the view cannot be found through its available owning product. Otherwise the
 * product or view is tested directly. The two-family overloads report the violation as gone unless
 * both families are present. The set overloads do the same unless at least two of the listed
 * families are present.
 */
using System.Diagnostics.CodeAnalysis;

using Prisarix.Common.Guard;

using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Collaboration.Merge.Detectors.FamilyExclusivityViolation;

internal static class FamilyExclusivityChecker
{
    /// <summary>
    /// Example: with families F1 and F2, a product that contains only F1 returns true, while one
    /// that contains both returns false.
    /// </summary>
    public static bool ProductFamilyExclusivityRestored(IRepositoryReadAccess readAccess, RepositoryObjectId localFamilyId, RepositoryObjectId otherFamilyId)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(localFamilyId, nameof(localFamilyId));
        Guard.ThrowIf.Argument.IsNull(otherFamilyId, nameof(otherFamilyId));

        // A product that cannot be read with the Available strategy has nothing left to violate,
        // so the check treats exclusivity as restored.
        if (!ProductIsAvailable(readAccess, localFamilyId.ModelId, out var readOnlyProduct))
        {
            return true;
        }

        // Exclusivity violation doesn't exist anymore when there is at most (0 or 1) family in the composition
        return !readOnlyProduct.ContainsFamily(localFamilyId) || !readOnlyProduct.ContainsFamily(otherFamilyId);
    }

    public static bool ProductFamilyExclusivityRestored(IRepositoryReadAccess readAccess, ModelId productId, IEnumerable<RepositoryObjectId> familiesToCheck)
    {
        Guard.ThrowIf.Argument.IsNull(familiesToCheck, nameof(familiesToCheck));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        if (!ProductIsAvailable(readAccess, productId, out var readOnlyProduct))
        {
            return true;
        }

        return FamilyExclusivityRestored(readOnlyProduct.AsFamilyComposition(), familiesToCheck);
    }

    public static bool ViewFamilyExclusivityRestored(IRepositoryReadAccess readAccess, ViewId viewId, RepositoryObjectId localFamilyId, RepositoryObjectId otherFamilyId)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        Guard.ThrowIf.Argument.IsNull(localFamilyId, nameof(localFamilyId));
        Guard.ThrowIf.Argument.IsNull(otherFamilyId, nameof(otherFamilyId));

        if (!TryGetAvailableView(readAccess, viewId, out var readOnlyView))
        {
            return true;
        }

        // Exclusivity violation doesn't exist anymore when there is at most (0 or 1) family in the composition
        return !readOnlyView.ContainsFamily(localFamilyId) || !readOnlyView.ContainsFamily(otherFamilyId);
    }

    public static bool ViewFamilyExclusivityRestored(IRepositoryReadAccess readAccess, ViewId viewId, IEnumerable<RepositoryObjectId> familiesToCheck)
    {
        Guard.ThrowIf.Argument.IsNull(familiesToCheck, nameof(familiesToCheck));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        if (!TryGetAvailableView(readAccess, viewId, out var readOnlyView))
        {
            return true;
        }

        return FamilyExclusivityRestored(readOnlyView.AsFamilyComposition(), familiesToCheck);
    }

    private static bool ProductIsAvailable(IRepositoryReadAccess readAccess, ModelId productId,
                                           [MaybeNullWhen(false)] out IReadOnlyProduct product)
    {
        return readAccess.TryGetProduct(productId, out product, ObjectAccessStrategy.Available);
    }

    /// <summary>
    /// A view is looked up through its owning product. It is treated as missing when that product
    /// is not available or the product holds no such view.
    /// </summary>
    private static bool TryGetAvailableView(IRepositoryReadAccess readAccess, ViewId viewId, [MaybeNullWhen(false)] out IReadOnlyProductView view)
    {
        if (!ProductIsAvailable(readAccess, viewId.ModelId, out var product))
        {
            view = null;
            return false;
        }

        return product.TryGetModelView(viewId, out view);
    }

    /// <summary>
    /// Counts listed families present in the composition and stops at the second hit. For example,
    /// with {F1, F2, F3} and a composition holding F2 and F3, the count reaches 2 at F3 and the
    /// method returns false. An empty list returns true. A family that is listed twice and present
    /// is counted twice.
    /// </summary>
    private static bool FamilyExclusivityRestored(IReadOnlyFamilyComposition familyComposition, IEnumerable<RepositoryObjectId> familiesToCheck)
    {
        var exclusiveFamilyFound = 0;
        foreach (var family in familiesToCheck)
        {
            if (familyComposition.ContainsFamily(family))
            {
                ++exclusiveFamilyFound;
                if (exclusiveFamilyFound > 1)
                {
                    return false;
                }
            }
        }

        return true;
    }
}

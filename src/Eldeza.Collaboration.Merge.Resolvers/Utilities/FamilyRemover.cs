/*
 * Static helpers that delete families from the product that holds them or from a product view.
 * Each has a single-family form and an exclusivity form that removes every listed family except
 * one to keep. Nothing is returned. The product forms call TryRemoveFamily and ignore its outcome,
 * while the view forms call RemoveFamily.
 */
using System.Runtime.CompilerServices;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities;

internal static class FamilyRemover
{
    public static void RemoveProductFamily(IRepositoryAccess repositoryAccess, RepositoryObjectId familyObjectId)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        Guard.ThrowIf.Argument.IsNull(familyObjectId);

        // The holding product is found through the family id's ModelId, so the family id alone
        // says which product to change.
        var compositionHolder =
            repositoryAccess
                .GetProduct(
                    familyObjectId.ModelId,
                    ObjectAccessStrategy.Available);

        compositionHolder.TryRemoveFamily(familyObjectId);
    }

    public static void RestoreProductFamilyExclusivity(IRepositoryAccess repositoryAccess,
        ReadOnlyList<RepositoryObjectId> allFamilies, RepositoryObjectId familyToKeep)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        // The list is checked for initialization through its IsValid flag. An empty but valid list
        // passes and leads to no removals.
        Guard.ThrowIf.Argument.IsStructNotInitialized(allFamilies.IsValid);
        Guard.ThrowIf.Argument.IsNull(familyToKeep);

        // All removals go to the product named by familyToKeep's ModelId, so every listed family
        // is expected to belong to that product.
        var compositionHolder =
            repositoryAccess
                .GetProduct(
                    familyToKeep.ModelId,
                    ObjectAccessStrategy.Available);

        foreach (var familyObjectId in allFamilies)
        {
            // Example: allFamilies [F1, F2, F3] with familyToKeep F2 removes F1 and F3. The match
            // uses Equals, so an equal id that is a different instance is still kept.
            if (familyObjectId.Equals(familyToKeep))
            {
                continue;
            }

            compositionHolder.TryRemoveFamily(familyObjectId);
        }
    }

    public static void RemoveViewFamily(IRepositoryAccess repositoryAccess, ViewId viewId,
        RepositoryObjectId familyId)
    {
        Guard.ThrowIf.Argument.IsNull(familyId);
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);

        // The holder here is the view found by viewId, not a product derived from the family id.
        // The id is wrapped in a FamilyId for RemoveFamily.
        var familyHolder = repositoryAccess.GetProductView(viewId);
        familyHolder.RemoveFamily(new FamilyId(familyId));
    }

    public static void RestoreViewFamilyExclusivity(IRepositoryAccess repositoryAccess, ViewId viewId,
        ReadOnlyList<RepositoryObjectId> allFamilies, RepositoryObjectId familyToKeep)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);
        Guard.ThrowIf.Argument.IsStructNotInitialized(allFamilies.IsValid);
        Guard.ThrowIf.Argument.IsNull(familyToKeep);

        // Same skip-and-remove loop as the product form, but applied to the view's families.
        var familyHolder = repositoryAccess.GetProductView(viewId);
        foreach (var familyObjectId in allFamilies)
        {
            if (familyObjectId.Equals(familyToKeep))
            {
                continue;
            }

            familyHolder.RemoveFamily(new FamilyId(familyObjectId));
        }
    }
}

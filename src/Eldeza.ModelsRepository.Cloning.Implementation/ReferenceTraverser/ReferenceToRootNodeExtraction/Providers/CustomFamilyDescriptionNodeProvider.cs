/*
 * Finds the custom family description whose facade id matches the given id and wraps it in a node
 * with the source object. It returns false when no description matches or when the match is
 * deprecated. Both facade-id-based providers use this helper.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Connection;
using static Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers.ConcurrentFamilyFacadeIdNodeProvider;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers;

internal static class CustomFamilyDescriptionNodeProvider

{
    /// <summary>
    /// The node is null exactly when this returns false, as the attribute tells nullable analysis.
    /// </summary>
    internal static bool TryGetReferenceToRootNode(IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObjectReflection reflection, FamilyFacadeId familyFacadeId, [MaybeNullWhen(false)] out ReferenceToRootObjectNode node) {
        Guard.ThrowIf.Argument.IsNull(sourceObject);
        Guard.ThrowIf.Argument.IsNull(reflection);
        Guard.ThrowIf.Argument.IsNull(familyFacadeId);

        node = null;

        // SingleOrDefault returns null when nothing matches and throws InvalidOperationException
        // if two roots share the facade id.
        var familyDescription = reflection.GetRootObjects<IReadOnlyCustomFamilyDescription>().SingleOrDefault(root => root.FacadeId == familyFacadeId);

        if (familyDescription is null)
            return false;

        // A deprecated description is treated as absent, so no reference to it is reported.
        if (familyDescription.IsDeprecated())
            return false;

        node = new ReferenceToRootObjectNode(sourceObject, familyDescription);
        return true;
    }


}

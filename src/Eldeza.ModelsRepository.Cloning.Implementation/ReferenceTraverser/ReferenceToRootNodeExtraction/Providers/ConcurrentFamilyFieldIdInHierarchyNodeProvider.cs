/*
 * Turns a FamilyFieldIdInHierarchy value into at most one reference-to-root node by passing its
 * FacadeId to the custom family description lookup, yielding nothing when that lookup fails.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;


#nullable enable

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentFamilyFieldIdInHierarchyNodeProvider : ConcurrentReferenceToRootNodeProvider<FamilyFieldIdInHierarchy>
{
    /// <summary>
    /// Uses only the FacadeId of the hierarchy entry; the rest of the identifier does not change
    /// which node is produced.
    /// </summary>
    protected override IEnumerable<ReferenceToRootObjectNode> ProvideNodes(FamilyFieldIdInHierarchy value, IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObjectReflection reflection) {
        // Because ProvideNodes is an iterator, these checks throw only when the result is first
        // enumerated, not when the method is called.
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(sourceObject);
        Guard.ThrowIf.Argument.IsNull(reflection);

        // A false lookup ends the sequence empty, so callers get no node rather than an error.
        if (CustomFamilyDescriptionNodeProvider.TryGetReferenceToRootNode(sourceObject, reflection, value.FacadeId, out var node))
            yield return node;
    }
}

/*
 * Resolves an indirect instance field id to at most one node. It takes the facade id of the last
 * identifier in the id's hierarchy and looks up the custom family description with that id.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction.Providers;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentIndirectInstanceFieldIdProvider : ConcurrentReferenceToRootNodeProvider<IndirectInstanceFieldId>
{
    /// <summary>
    /// The value itself is not checked here because the base class rejects a null value before
    /// calling this.
    /// </summary>
    protected override IEnumerable<ReferenceToRootObjectNode> ProvideNodes(IndirectInstanceFieldId value, IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObjectReflection reflection) {
        Guard.ThrowIf.Argument.IsNull(sourceObject);
        Guard.ThrowIf.Argument.IsNull(reflection);

        // Only the last identifier in the hierarchy is used, and earlier links in the chain do not
        // affect the result.
        if (CustomFamilyDescriptionNodeProvider.TryGetReferenceToRootNode(sourceObject, reflection, value.FamilyFieldIdChain.IdentifiersHierarchy.Last().FacadeId, out var node))
            yield return node;
    }
}

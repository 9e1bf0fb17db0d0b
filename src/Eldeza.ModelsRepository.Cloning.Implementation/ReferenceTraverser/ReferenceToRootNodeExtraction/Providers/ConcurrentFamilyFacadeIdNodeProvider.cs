/*
 * Turns a family facade id into at most one node, by looking up the matching custom family
 * description through the shared helper. Nothing is yielded if no description matches or if it is
 * deprecated.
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
internal sealed class ConcurrentFamilyFacadeIdNodeProvider : ConcurrentReferenceToRootNodeProvider<FamilyFacadeId>
{
    /// <summary>
    /// This is an iterator, so these checks run at enumeration. The base class has already rejected
    /// null arguments at call time.
    /// </summary>
    protected override IEnumerable<ReferenceToRootObjectNode> ProvideNodes(FamilyFacadeId value, IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObjectReflection reflection) {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(sourceObject);
        Guard.ThrowIf.Argument.IsNull(reflection);

        // At most one node comes back, paired with the source object.
        if (CustomFamilyDescriptionNodeProvider.TryGetReferenceToRootNode(sourceObject, reflection, value, out var node))
            yield return node;
    }
}

/*
 * Turns a repository object id into at most one node. It finds the object through the reflection,
 * climbs to that object's root, and pairs the source object with that root. Nothing is yielded
 * when the id is unknown or the root is deprecated.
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
internal sealed class ConcurrentRepositoryObjectIdNodeProvider : ConcurrentReferenceToRootNodeProvider<RepositoryObjectId>
{
    protected override IEnumerable<ReferenceToRootObjectNode> ProvideNodes(RepositoryObjectId value, IReadOnlyRepositoryObject sourceObject, IReadOnlyRepositoryObjectReflection reflection) {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(sourceObject);
        Guard.ThrowIf.Argument.IsNull(reflection);

        // The node is never null on a true return, so the null-forgiving operator only quiets the
        // nullable analysis.
        if (TryGetRepositoryObjectNode(sourceObject, value, reflection, out var node))
            yield return node!;
    }

    /// <summary>
    /// The out node is set to null first so it is assigned on every false path.
    /// </summary>
    private static bool TryGetRepositoryObjectNode(IReadOnlyRepositoryObject sourceObject, RepositoryObjectId repositoryObjectId, IReadOnlyRepositoryObjectReflection reflection, out ReferenceToRootObjectNode? node) {
        node = null;

        // An id the reflection cannot find gives false and no exception.
        if (!reflection.TryGetObject(repositoryObjectId, out var repositoryObject))
            return false;

        // The node targets the root of the found object, not the object itself, so ids of nested
        // objects resolve to their root.
        var rootObject = repositoryObject.GetObjectReflection().GetRootObject();

        // A deprecated root gives no node.
        if (rootObject.IsDeprecated())
            return false;

        node = new ReferenceToRootObjectNode(sourceObject, rootObject);
        return true;
    }
}

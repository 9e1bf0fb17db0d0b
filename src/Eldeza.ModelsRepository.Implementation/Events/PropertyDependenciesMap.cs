/*
 * Records which instance fields depend on the value of other instance fields, and answers which
 * fields are affected, directly or transitively, when one of them changes. Entries are keyed first
 * by the source's repository object field id. Inside that key, a ConcurrentContextTree keys them
 * by the source's family context, and each tree node holds a list of dependents.
 * SetPropertyDependent and RemovePropertyDependency maintain these entries, HasDependentProperties
 * checks only the first level, and GetAllTransitiveDependencies walks them with an explicit stack.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Functional;
using Prisarix.Extensions;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Events
{
    internal sealed class PropertyDependenciesMap
    {
        /// <summary>
        /// The key is the value source's field id without its context; the context is resolved
        /// inside each tree.
        /// </summary>
        private readonly Dictionary<RepositoryObjectFieldId, ConcurrentContextTree<List<InstanceFieldId>>> _dependencies = new ();

        public void SetPropertyDependent(InstanceFieldId dependentProperty, InstanceFieldId valueSource)
        {
            var contextTree = _dependencies.GetOrAdd(valueSource.GetRepositoryObjectFieldId(),
                () => new ConcurrentContextTree<List<InstanceFieldId>>());

            var context = valueSource.FamilyId.ContextId;
            // The dependent is passed in as state and appears as property in the callback. A node
            // with no data yet yields null, so a fresh list is created. List.Add keeps duplicates,
            // so registering the same pair twice stores it twice, and it takes two removals to
            // clear it.
            contextTree.UpdateContextDataWithPossibleCreating(context,
                (property, data) =>
                {
                    var dependencies = data ?? new List<InstanceFieldId>();
                    dependencies.Add(property);

                    return dependencies;
                },
                dependentProperty);
        }

        public bool RemovePropertyDependency(InstanceFieldId dependentProperty, InstanceFieldId valueSource)
        {
            RepositoryObjectFieldId repositoryObjectFieldId = valueSource.GetRepositoryObjectFieldId();

            // Having no tree for the source field means nothing was registered for it, so false is
            // returned and the map is left untouched.
            if (!_dependencies.TryGetValue(repositoryObjectFieldId, out var contextTree))
                return false;

            bool itemRemoved = false;
            if (contextTree.UpdateContextDataWithPossibleRemoving(valueSource.FamilyId.ContextId,
                    dependentProperties =>
                    {
                        Guard.ThrowIf.Argument.IsNull(dependentProperties);
                        
                        itemRemoved = dependentProperties.Remove(dependentProperty);
                        // Returns null instead of an empty list once the last dependent is gone.
                        // itemRemoved is set from inside the callback because the update call's
                        // own bool is used for the map cleanup below.
                        return dependentProperties.Count != 0
                            ? dependentProperties
                            : null;
                    }))
            {
                // When the tree update returns true, the whole entry for this field is dropped;
                // the invariant guard fails if the key was already absent.
                Guard.ThrowIf.Invariant.Failed(_dependencies.Remove(repositoryObjectFieldId),
                    "RepositoryObjectFieldId should be removed from the map");
            }

            return itemRemoved;
        }

        /// <summary>
        /// The context is not consulted, so this is true whenever any context holds dependents of
        /// this field.
        /// </summary>
        public bool HasDependentProperties(InstanceFieldId valueSource) => _dependencies.ContainsKey(valueSource.GetRepositoryObjectFieldId());

        public HashSet<InstanceFieldId> GetAllTransitiveDependencies(InstanceFieldId originalFieldId)
        {
            var collectedDependencies = new HashSet<InstanceFieldId>();
            var fieldsStack = new Stack<(InstanceFieldId fieldId, int originalFieldIdDepth)>();

            fieldsStack.Push((originalFieldId, 0));

            // This is a depth-first walk. The result also contains originalFieldId itself, because
            // it is the first id added to the set.
            while (fieldsStack.Count != 0)
            {
                (InstanceFieldId fieldId, int originalFieldIdDepth) = fieldsStack.Pop();
                int originalFieldIdRootNodesCount = fieldId.FamilyId.ContextId.RootPathId.Length;
                // Add returns false for ids already expanded, so cycles end and each id is walked
                // at most once.
                if (collectedDependencies.Add(fieldId) && _dependencies.TryGetValue(fieldId.GetRepositoryObjectFieldId(), out var contextTree))
                    contextTree.TraverseSubtreeWithData(fieldId.FamilyId.ContextId,
                        (ctx, depth, dependencies) =>
                        {
                            Guard.ThrowIf.Argument.IsNull(dependencies);

                            // When depth is below the popped field's root path length, each stored
                            // dependent is rebased: its family is appended on top of the field's
                            // context, trimmed by depth from the tail. For example, with a root
                            // path of length 3, data at depth 0, 1 or 2 is rebased, while at depth
                            // 3 or more the stored ids are pushed unchanged.
                            if (depth < ctx.originalFieldIdRootNodesCount)
                            {
                                InstanceContextId dependencyContextId = ctx.fieldId.FamilyId.ContextId
                                    .TrimTail(depth);

                                foreach (var dependency in dependencies)
                                {
                                    InstanceFieldId dependencyFieldId = new(dependency.FamilyId
                                        .AppendToTop(dependencyContextId), dependency.DataFieldId);

                                    ctx.fieldsStack.Push((dependencyFieldId,
                                        dependencyContextId.RootPathId.Length));
                                }
                            }
                            else
                            {
                                foreach (var dependency in dependencies)
                                {
                                    ctx.fieldsStack.Push((dependency, 0));
                                }
                            }
                        },
                        (ctx, depth) => false, 
                        (fieldsStack, fieldId, originalFieldIdRootNodesCount, originalFieldIdDepth));
            }

            return collectedDependencies;
        }
    }
}

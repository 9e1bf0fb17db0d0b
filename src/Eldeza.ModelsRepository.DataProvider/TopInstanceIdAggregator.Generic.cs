/*
 * Keeps a tree of repository object ids built from each aggregated id: the top object id, then the
 * rest of its context path, then its own data object id. A node with no children is a selected id
 * that covers everything beneath it. AggregateTopId adds branches, prunes them, or skips ids
 * already covered. GetAllTopIds turns every leaf back into an id through the supplied factory.
 */
namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Aggregates primary <typeparamref name="TId"/> only the lowest level in hierarchy ones.
/// All results have no relation between each other. I.e. there's no elem in resutls which is parent of another elem in results.
/// </summary>
internal sealed class TopInstanceIdAggregator<TId>
where TId : struct
{
    private readonly Func<RepositoryObjectId, InstanceContextId, TId> _idFactory;
    private readonly Func<TId, RepositoryObjectId> _currentRepositoryObjectIdProvider;
    private readonly Func<TId, RepositoryObjectId> _topRepositoryObjectIdProvider;
    private readonly Func<TId, InstanceContextId> _contextProvider;

    /// <summary>
    /// Holds no selection itself; its children are keyed by top object id, one per distinct top
    /// object.
    /// </summary>
    private readonly Node _rootNode = new();

    public TopInstanceIdAggregator(
        Func<RepositoryObjectId, InstanceContextId, TId> idFactory,
        Func<TId, RepositoryObjectId> currentRepositoryObjectIdProvider,
        Func<TId, RepositoryObjectId> topRepositoryObjectIdProvider,
        Func<TId, InstanceContextId> contextProvider)
    {
        Guard.ThrowIf.Argument.IsNull(idFactory);
        Guard.ThrowIf.Argument.IsNull(currentRepositoryObjectIdProvider);
        Guard.ThrowIf.Argument.IsNull(topRepositoryObjectIdProvider);
        Guard.ThrowIf.Argument.IsNull(contextProvider);

        _idFactory = idFactory;
        _currentRepositoryObjectIdProvider = currentRepositoryObjectIdProvider;
        _topRepositoryObjectIdProvider = topRepositoryObjectIdProvider;
        _contextProvider = contextProvider;
    }

    /// <summary>
    /// Aggregates new instances of <typeparamref name="TId"/>.
    /// </summary>
    /// <param name="id">New instance id to aggregate.</param>
    public void AggregateTopId(TId id)
    {
        // Set once this call has created a node; every deeper missing node must then be created
        // too, rather than read as already covered.
        var mustCreateNewBranches = false;
        var topRepositoryObjectIdAsDataObjectId = _topRepositoryObjectIdProvider(id);
        if (!_rootNode.NestedNodes.TryGetValue(topRepositoryObjectIdAsDataObjectId, out var node)) {
            mustCreateNewBranches = true;
            node = _rootNode.CreateNewNode(topRepositoryObjectIdAsDataObjectId);
        }

        var contextPath = _contextProvider(id).RootPathId;
        // An id with an empty context path is the top object itself. Clearing the children makes
        // that node a leaf, so it covers everything aggregated under it before.
        if (contextPath.Length == 0) {
            node.NestedNodes.Clear();
            return;
        }

        // The first path element is skipped because the top node already stands for it.
        foreach (var repositoryObjectId in contextPath.Forward().Skip(1)) {
            if (node.NestedNodes.TryGetValue(repositoryObjectId, out var nestedNode)) {
                node = nestedNode;
            } else {
                // A missing child under a node that has no children means this node is a leaf. An
                // ancestor is already selected, so the id is covered and the method returns
                // without changing anything.
                if (mustCreateNewBranches || node.NestedNodes.Count > 0) {
                    mustCreateNewBranches = true;
                    node = node.CreateNewNode(repositoryObjectId);
                } else {
                    return;
                }
            }
        }

        var currentRepositoryObjectIdAsDataObjectId = _currentRepositoryObjectIdProvider(id);
        if (node.NestedNodes.TryGetValue(currentRepositoryObjectIdAsDataObjectId, out var leafNode)) {
            // The id covers anything aggregated below it earlier, so its subtree is pruned.
            leafNode.NestedNodes.Clear();
        } else {
            // As above, a node with no children that was not just created is already a leaf
            // covering this id.
            if (mustCreateNewBranches || node.NestedNodes.Count > 0) {
                node.CreateNewNode(currentRepositoryObjectIdAsDataObjectId);
            }
        }
    }

    /// <summary>
    /// Gets resulting instances of <typeparamref name="TId"/> from aggregated earlier.
    /// </summary>
    /// <returns>Instances of <typeparamref name="TId"/> with no intersection in relation between each other. I.e. there's no elem in resutls which is parent of another elem in results.</returns>
    public List<TId> GetAllTopIds()
    {
        var result = new List<TId>();

        // Depth-first walk; the result order follows dictionary enumeration and stack popping, not
        // insertion order.
        var stack = new Stack<(Node node, RepositoryObjectId repositoryObjectId, ContextPath contextPath)>();
        foreach (var kvp in _rootNode.NestedNodes) {
            stack.Push((kvp.Value, kvp.Key, ContextPath.EmptyContextPath));
        }

        while (stack.Count > 0) {
            var tuple = stack.Pop();
            var nestedNodes = tuple.node.NestedNodes;

            if (nestedNodes.Count == 0) {
                // The path holds the ids of the leaf's ancestors below the root. For example, a
                // tree A→B→C yields C with context path [A, B], and a lone leaf A yields A with an
                // empty path.
                var context = InstanceContextId.FromPath(tuple.contextPath);
                var id = _idFactory(tuple.repositoryObjectId, context);
                result.Add(id);
            } else {
                foreach (var kvp in nestedNodes) {
                    stack.Push((kvp.Value, kvp.Key, tuple.contextPath.PushToTail(tuple.repositoryObjectId)));
                }
            }
        }

        return result;
    }

    /// <summary>
    /// A node is only a child dictionary; whether it has children decides whether it is a selected
    /// leaf.
    /// </summary>
    private sealed class Node
    {
        public Node CreateNewNode(RepositoryObjectId repositoryObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryObjectId);

            var node = new Node();
            NestedNodes.Add(repositoryObjectId, node);
            return node;
        }

        public readonly Dictionary<RepositoryObjectId, Node> NestedNodes = new();
    }
}

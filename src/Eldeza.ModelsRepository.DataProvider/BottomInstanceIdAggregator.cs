namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Obsolete algorithm, do not use.
/// </summary>
/// <remarks>
/// Currently without using this algorithm API returns what is requested and use trees to find insertion and deletion points.
/// This algorithm works with a copy of whole ContextTree.
/// It traverses to the lowest level immediately after the first mismatch is found, and then would aggregate all underlying InstanceIds.
/// </remarks>
public sealed class BottomInstanceIdAggregator
{
    private readonly Node _rootNode = new();

    /// <summary>
    /// Adds <see cref="InstanceId"/> to the inner index, which contains all the processed identifiers
    /// </summary>
    public void AggregateBottomId(InstanceId id)
    {
        // Set once a new node is created on this path; from then on the rest of the path must be
        // built too.
        var isContextTreeRequired = false;

        var currentContextId = id.ContextId.RootPathId;

        // The first level is keyed by the data object id, and the context chain lies below it.
        if (!_rootNode.NestedNodes.TryGetValue(id.DataObjectId, out var currentNode))
        {
            isContextTreeRequired = true;
            currentNode = _rootNode.CreateNewNode(id.DataObjectId);
        }

        var pathId = currentContextId;

        foreach (var contextChainItem in pathId.Backward())
        {
            if (currentNode.NestedNodes.TryGetValue(contextChainItem, out var nestedNode))
            {
                currentNode = nestedNode;
            }
            else
            {
                // A node with no children that already exists is a bottom node covering everything
                // beneath it, so an id below it adds nothing and is dropped.
                if (isContextTreeRequired || currentNode.NestedNodes.Count != 0)
                {
                    isContextTreeRequired = true;
                    currentNode = currentNode.CreateNewNode(contextChainItem);
                }
                else
                {
                    //do not need to create a new node or change the flag, bottom node already covers all completely created nodes
                    //early exit from the cycle
                    return;
                }
            }
        }

        currentNode.AffectedIds.Add(id);
        // This node becomes the bottom, so deeper branches recorded earlier are discarded as
        // covered by it.
        currentNode.NestedNodes.Clear(); //bottom node covers all created nodes
    }

    /// <summary>
    /// Returns the bottom most collections of the aggregated <see cref="InstanceId"/>'s
    /// </summary>
    public IReadOnlyList<InstanceId> GetAllBottomIds()
    {
        var result = new List<InstanceId>();

        var nodesStack = new Stack<Node>();
        nodesStack.Push(_rootNode);

        //not recursive, inheritance depth may exceed stack boundaries
        while (nodesStack.Count != 0)
        {
            var node = nodesStack.Pop();

            // Only leaf nodes contribute ids; ids kept on inner nodes are not returned.
            if (node.NestedNodes.Count == 0)
            {
                result.AddRange(node.AffectedIds);
            }
            else
            {
                foreach (var nestedNode in node.NestedNodes)
                {
                    nodesStack.Push(nestedNode.Value);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Helper class used to build structure
    /// </summary>
    private sealed class Node
    {
        /// <summary>
        /// All nested nodes in this node
        /// </summary>
        public readonly Dictionary<RepositoryObjectId, Node> NestedNodes = new(
            RepositoryObjectIdWithoutGeneratedPartComparer.Instance);

        /// <summary>
        /// All aggregated instance ids in this node
        /// </summary>
        public readonly HashSet<InstanceId> AffectedIds = new();

        public Node CreateNewNode(RepositoryObjectId repositoryObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryObjectId);
            var newNode = new Node();
            NestedNodes.Add(repositoryObjectId, newNode);
            return newNode;
        }
    }
}

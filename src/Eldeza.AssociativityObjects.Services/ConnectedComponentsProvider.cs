/*
 * Expands a selection to everything connected to it in a traces graph, through a breadth-first
 * walk over node neighbors. The working queue, the visited set and the list of unresolved ids are
 * fields reused between calls, and they are cleared at the start of each call.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.AssociativityObjects.Services;

internal sealed class ConnectedComponentsProvider
{
    private readonly List<ProductInstanceOrFamilyId> _objectsWithoutConnections = new();
    private readonly Queue<ITracesGraphNode> _queue = new();
    private readonly HashSet<ITracesGraphNode> _processedNodes = new();

    internal List<ProductInstanceOrFamilyId> GetConnectedObjects(TracesGraph graph, ReadOnlyList<ProductInstanceOrFamilyId> objects)
    {
        ThrowIf.Argument.IsNull(graph);
        ThrowIf.Argument.IsStructNotInitialized(objects.IsValid);

        // Clearing comes first, so nothing left over from the previous call leaks into this
        // result.
        ClearState();
        InitializeNodeQueue(graph, objects);
        var count = 0;
        while (_queue.Count != 0)
        {
            var node = _queue.Dequeue();
            // Add fails for a node already visited. A node reached through several neighbors
            // therefore contributes its linked objects once.
            if (!_processedNodes.Add(node))
            {
                continue;
            }

            count += node.LinkedObjectCount;

            foreach (var neighbor in graph.GetNeighbors(node))
            {
                _queue.Enqueue(neighbor);
            }
        }

        // The count pre-sizes the list. For example, a selection of one node n1 (one linked
        // object), joined to n2 (two linked objects), plus one family id gives a capacity of 3 + 1
        // = 4.
        var result = new List<ProductInstanceOrFamilyId>(count + _objectsWithoutConnections.Count);
        foreach (var node in _processedNodes)
        {
            result.AddRange(node.LinkedObjects.Select(id => new ProductInstanceOrFamilyId(id)));
        }

        // Ids that did not resolve to a node are passed through unchanged, after all objects of
        // the visited nodes.
        result.AddRange(_objectsWithoutConnections);

        return result;
    }

    private void InitializeNodeQueue(TracesGraph graph, ReadOnlyList<ProductInstanceOrFamilyId> objects)
    {
        foreach (var productInstanceOrFamilyId in objects)
        {
            // An id goes to the queue only if it is a product instance with a graph node. Family
            // ids and ids without a node go straight to the pass-through list.
            if (productInstanceOrFamilyId.TryGetProductInstanceId(out var productInstanceId) && graph.TryGetNode(productInstanceId, out var node))
            {
                _queue.Enqueue(node);
                continue;
            }
            _objectsWithoutConnections.Add(productInstanceOrFamilyId);
        }
    }

    private void ClearState()
    {
        _queue.Clear();
        _processedNodes.Clear();
        _objectsWithoutConnections.Clear();
    }
}

/*
 * Keeps, for each node, the list of its neighbors with their connection positions. Values are
 * typed as read-only lists so MoveToNeighbors can hand them on unchanged, yet every value put in
 * is a List. TryAdd, the indexer setter and TracesGraphBuilder.AddNeighbors all store List
 * instances, so the indexer and TryGetNeighbors can cast back and callers edit a neighbor list in
 * place.
 */
namespace Eldeza.Bim.CacheControllers.TracesGraphController;
using Eldeza.AssociativityObjects;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

internal sealed class TracesGraphNeighborsBuilder<TNode, TNeighbor>
    where TNode : ITracesGraphNode
    where TNeighbor : ITracesGraphNode
{
    internal TracesGraphNeighborsBuilder()
    {
        _neighborsOfNode = ConstantDictionary.CreateBuilder<TNode, IReadOnlyList<ConnectedTracesGraphNode<TNeighbor>>>(capacity: 0);
    }

    internal bool ContainsNode(TNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        return _neighborsOfNode.ContainsKey(node);
    }

    internal bool TryGetNeighbors(TNode node, [MaybeNullWhen(false)] out List<ConnectedTracesGraphNode<TNeighbor>> result)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        if (_neighborsOfNode.TryGetValue(node, out var neighbors))
        {
            // The cast succeeds because only List values are ever stored.
            result = (List<ConnectedTracesGraphNode<TNeighbor>>)neighbors;

            return true;
        }

        result = null;

        return false;
    }

    internal void TryAdd(TNode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        // An existing list is kept; only a node without an entry gets a new empty one.
        _ = _neighborsOfNode.GetOrAdd(node, () => new List<ConnectedTracesGraphNode<TNeighbor>>());
    }

    internal List<ConnectedTracesGraphNode<TNeighbor>> this[TNode node]
    {
        get
        {
            Guard.ThrowIf.Argument.IsNull(node);

            return (List<ConnectedTracesGraphNode<TNeighbor>>)_neighborsOfNode[node];
        }
        set
        {
            Guard.ThrowIf.Argument.IsNull(node);
            Guard.ThrowIf.Argument.IsNull(value);

            _neighborsOfNode[node] = value;
        }
    }

    internal void Remove(TNode from)
    {
        Guard.ThrowIf.Argument.IsNull(from);

        // The removal result is discarded.
        _ = _neighborsOfNode.Remove(from);
    }

    internal ConstantDictionary<TNode, IReadOnlyList<ConnectedTracesGraphNode<TNeighbor>>> MoveToNeighbors()
    {
        // The collected entries become a constant dictionary with the same keys and lists.
        return _neighborsOfNode.MoveToConstant();
    }

    private ConstantDictionary<TNode, IReadOnlyList<ConnectedTracesGraphNode<TNeighbor>>>.Builder _neighborsOfNode;
}

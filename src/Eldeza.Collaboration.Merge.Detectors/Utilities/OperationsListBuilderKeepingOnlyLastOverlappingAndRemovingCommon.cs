/*
 * Builds an ordered list of operations in which, among operations the overlap comparer treats as
 * equal, only the most recently added one survives, and operations common to both branches are
 * left out. A circular doubly linked list with a sentinel root keeps the insertion order. A
 * dictionary maps each equivalence class to its current node, so an earlier overlapping node can
 * be unlinked at once. Call Add for each operation, then call TryBuild.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Operations;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities;


internal readonly struct OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon
{
    readonly MergedOperations _mergedOperations;
    readonly Node _root;
    readonly Dictionary<Operation, Node> _lastNodeByEquivalenceClass;


    public OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon(MergedOperations mergedOperations)
    {
        _root = Node.CreateRoot();
        // Because of the comparer, overlapping operations share one dictionary key.
        _lastNodeByEquivalenceClass = new Dictionary<Operation, Node>(new OverlappedOperationComparer());
        _mergedOperations = mergedOperations;
    }


    public void Add(OperationWithId<Operation> operation)
    {
        // For example, adding A1, then B, then A2 (where A2 overlaps A1) leaves the list as B, A2.
        if (_lastNodeByEquivalenceClass.Remove(operation.Operation, out var lastNode))
            lastNode.Remove();

        var newNode = Node.CreateNode(operation);
        _lastNodeByEquivalenceClass[operation.Operation] = newNode;
        // The root's Previous is the tail, so inserting after it appends the new node at the end.
        var previous = _root.Previous;
        newNode.InsertAfter(previous);
    }


    public bool TryBuild(out ConstantList<Operation> operations)
    {
        // Each linked node has exactly one dictionary entry, so this count equals the list length;
        // subtracting the common ones sizes the builder exactly.
        var count = _lastNodeByEquivalenceClass.Count;

        foreach (var (_, node) in _lastNodeByEquivalenceClass)
        {
            if (_mergedOperations.IsCommon(node.Operation.Id))
                count--;
        }

        // Also returns false when nothing was added.
        if (count == 0)
        {
            operations = default;
            return false;
        }

        var builder = ConstantList.CreateBuilder<Operation>(count);
        var current = _root;

        // The loop stops on returning to the root, so the root, which has no operation, is never
        // read.
        while (current.Next != _root)
        {
            current = current.Next;

            if (!_mergedOperations.IsCommon(current.Operation.Id))
                builder.Add(current.Operation.Operation);
        }

        operations = builder.MoveToConstant();
        return true;
    }


    sealed class Node
    {
        readonly OperationWithId<Operation>? _operation;


        public OperationWithId<Operation> Operation
        {
            get
            {
                // Only the root is created without an operation.
                Guard.ThrowIf.Precondition.Failed(_operation != null, "Root node does not have operation");
                return _operation.Value;
            }
        }
        public Node Previous { get; private set; }
        public Node Next { get; private set; }


        Node(OperationWithId<Operation>? operation)
        {
            _operation = operation;
            // A new node links to itself, so a lone root is an empty circular list.
            Previous = this;
            Next = this;
        }


        public static Node CreateRoot() => new(null);
        public static Node CreateNode(OperationWithId<Operation> operation) => new(operation);


        /// <summary>
        /// Joins the two neighbours; the removed node keeps its own stale links.
        /// </summary>
        public void Remove()
        {
            Previous.Next = Next;
            Next.Previous = Previous;
        }


        public void InsertAfter(Node node)
        {
            Guard.ThrowIf.Argument.IsNull(node);
            // The node's own links are set before the neighbours are patched, so Next.Previous
            // refers to the new successor.
            Next = node.Next;
            Previous = node;
            node.Next = this;
            Next.Previous = this;
        }
    }
}

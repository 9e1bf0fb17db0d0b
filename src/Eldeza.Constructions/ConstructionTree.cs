/*
 * Stores a tree of construction instances as four parallel lists indexed by position: the
 * instance, its parent, its first child and its next sibling, with -1 marking a missing link.
 * Builder appends nodes in insertion order, with the root at position 0, and links each new child
 * onto the end of its parent's sibling chain. MoveToTree hands the lists over once and then locks
 * the builder. Node and NodeChildren are small struct views that pair the tree with a position,
 * and enumerating children follows the first-child and next-sibling links, so children come back
 * in the order they were added.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions;

public sealed partial class ConstructionTree
{
    /// <summary>
    /// Sentinel for no parent, no child or no sibling; real positions start at 0.
    /// </summary>
    private const int NoPosition = -1;

    /// <summary>
    /// Entry i of each of these four lists describes the node at position i.
    /// </summary>
    private readonly ConstantList<IReadOnlyProductInstance> _constructions;
    private readonly ConstantList<int> _parentPositions;
    private readonly ConstantList<int> _firstChildPositions;
    private readonly ConstantList<int> _nextSiblingPositions;

    internal static Builder CreateBuilder() => new();

    private ConstructionTree(
        ConstantList<IReadOnlyProductInstance> constructions,
        ConstantList<int> parentPositions,
        ConstantList<int> firstChildPositions,
        ConstantList<int> nextSiblingPositions)
    {
        _constructions = constructions;
        _parentPositions = parentPositions;
        _firstChildPositions = firstChildPositions;
        _nextSiblingPositions = nextSiblingPositions;
    }

    /// <summary>
    /// The root is always at position 0, because AddRoot must be the first append and MoveToTree
    /// refuses an empty builder.
    /// </summary>
    public Node Root => new(this, position: 0);

    internal sealed class Builder
    {
        private ConstantList<IReadOnlyProductInstance>.Builder _constructionsBuilder = ConstantList.CreateBuilder<IReadOnlyProductInstance>();
        private ConstantList<int>.Builder _parentPositionsBuilder = ConstantList.CreateBuilder<int>();
        private ConstantList<int>.Builder _firstChildPositionsBuilder = ConstantList.CreateBuilder<int>();
        private ConstantList<int>.Builder _nextSiblingPositionsBuilder = ConstantList.CreateBuilder<int>();
        /// <summary>
        /// Tail pointer per parent, used only while building, so AddChild links a new child without
        /// walking the sibling chain; it is not passed to the tree.
        /// </summary>
        private readonly List<int> _lastChildPositions = new();
        /// <summary>
        /// Set by MoveToTree; afterwards every add and a second MoveToTree throw, because the lists
        /// have been handed over.
        /// </summary>
        private bool _isMovedToTree;

        public int AddRoot(IReadOnlyProductInstance construction)
        {
            ThrowIf.Argument.IsNull(construction);
            ThrowIfMovedToTree();
            // The root must be the first node so that it lands at position 0; a second AddRoot
            // fails this invariant.
            ThrowIf.Invariant.Failed(_constructionsBuilder.Count == 0, "Construction tree root is already added");
            return Append(construction, NoPosition);
        }

        /// <summary>
        /// parentPosition must be a position returned by an earlier AddRoot or AddChild; an
        /// out-of-range value throws from the list indexer.
        /// </summary>
        public int AddChild(int parentPosition, IReadOnlyProductInstance construction)
        {
            ThrowIf.Argument.IsNull(construction);
            ThrowIfMovedToTree();
            int childPosition = Append(construction, parentPosition);
            int lastChildPosition = _lastChildPositions[parentPosition];
            // Example: children A then B under root 0. A gets position 1, the last child of 0 is
            // -1, so the first child of 0 becomes 1. B gets position 2, the last child is 1, so
            // the next sibling of 1 becomes 2, and the last child of 0 is now 2.
            if (lastChildPosition == NoPosition)
                _firstChildPositionsBuilder[parentPosition] = childPosition;
            else
                _nextSiblingPositionsBuilder[lastChildPosition] = childPosition;

            _lastChildPositions[parentPosition] = childPosition;
            return childPosition;
        }

        public ConstructionTree MoveToTree()
        {
            ThrowIfMovedToTree();
            // An empty builder cannot produce a tree, because Root assumes position 0 exists.
            if (_constructionsBuilder.Count == 0)
                throw new InvalidOperationException("Construction tree root is not added");
            _isMovedToTree = true;
            return new ConstructionTree(
                _constructionsBuilder.MoveToConstant(),
                _parentPositionsBuilder.MoveToConstant(),
                _firstChildPositionsBuilder.MoveToConstant(),
                _nextSiblingPositionsBuilder.MoveToConstant());
        }

        private int Append(IReadOnlyProductInstance construction, int parentPosition)
        {
            // A new position is the current count, so positions are dense and increasing, and all
            // five lists grow together to keep their indexes aligned.
            int position = _constructionsBuilder.Count;
            _constructionsBuilder.Add(construction);
            _parentPositionsBuilder.Add(parentPosition);
            _firstChildPositionsBuilder.Add(NoPosition);
            _nextSiblingPositionsBuilder.Add(NoPosition);
            _lastChildPositions.Add(NoPosition);
            return position;
        }

        private void ThrowIfMovedToTree()
        {
            if (_isMovedToTree)
                throw new InvalidOperationException("Construction tree builder is already moved to tree");
        }
    }

    /// <summary>
    /// A default Node has a null tree, so IsValid is false and its members throw
    /// InvalidOperationException; the position itself is not range-checked here.
    /// </summary>
    public readonly struct Node
    {
        private readonly ConstructionTree _tree;
        private readonly int _position;

        internal Node(ConstructionTree tree, int position)
        {
            ThrowIf.Argument.IsNull(tree);
            _tree = tree;
            _position = position;
        }

        public bool IsValid => _tree is not null;

        public IReadOnlyProductInstance Construction
        {
            get
            {
                ThrowIfNotValid();
                return _tree.GetConstruction(_position);
            }
        }

        public NodeChildren Children
        {
            get
            {
                ThrowIfNotValid();
                return new NodeChildren(_tree, _position);
            }
        }

        public bool TryGetParent(out Node parent)
        {
            ThrowIfNotValid();
            if (_tree.TryGetParentPosition(_position, out int parentPosition))
            {
                parent = new Node(_tree, parentPosition);
                return true;
            }

            // On failure the parent is a default, invalid Node.
            parent = default;
            return false;
        }

        private void ThrowIfNotValid()
        {
            if (_tree is null)
                throw new InvalidOperationException("Construction tree node is not initialized");
        }
    }

    public readonly struct NodeChildren
    {
        private readonly ConstructionTree _tree;
        private readonly int _parentPosition;

        internal NodeChildren(ConstructionTree tree, int parentPosition)
        {
            ThrowIf.Argument.IsNull(tree);
            _tree = tree;
            _parentPosition = parentPosition;
        }

        /// <summary>
        /// This pattern-based GetEnumerator lets foreach run without boxing, and a default
        /// NodeChildren throws here instead of enumerating.
        /// </summary>
        public Enumerator GetEnumerator()
        {
            if (_tree is null)
                throw new InvalidOperationException("Construction tree node children are not initialized");
            return new Enumerator(_tree, _parentPosition);
        }

        /// <summary>
        /// This is a mutable struct, so copying it mid-loop gives an independent cursor, and
        /// Current is meaningful only after MoveNext returns true.
        /// </summary>
        public struct Enumerator
        {
            private readonly ConstructionTree _tree;
            private int _currentPosition;
            private int _nextPosition;

            internal Enumerator(ConstructionTree tree, int parentPosition)
            {
                ThrowIf.Argument.IsNull(tree);
                _tree = tree;
                _currentPosition = NoPosition;
                // The enumerator starts with no current node and the first child as next; each
                // MoveNext steps onto next and prefetches that node's sibling, and it stops once
                // the sibling is -1.
                _nextPosition = tree.GetFirstChildPosition(parentPosition);
            }

            public Node Current => new(_tree, _currentPosition);

            public bool MoveNext()
            {
                if (_nextPosition == NoPosition)
                    return false;
                _currentPosition = _nextPosition;
                _nextPosition = _tree.GetNextSiblingPosition(_currentPosition);
                return true;
            }
        }
    }
}

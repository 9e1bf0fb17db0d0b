/*
 * Stores an IFC construction tree as flat lists indexed by node number: the constructions, each
 * node's parent number and each node's child numbers. A Builder appends the root when created,
 * then adds children only under numbers that already exist, and MoveToTree hands its lists to an
 * immutable tree once, after which the builder throws. Node is a small handle pairing a tree with
 * a number; it reads its parent, children and subtree from the tree's lists, and two nodes are
 * equal when both the tree reference and the number match.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.Commands.IfcModelConstructions;

/// <summary>
/// The constructions read from an IFC file as a tree: the root is number 0 and each part is numbered in the
/// order it is added, after its parent.
/// </summary>
public sealed class IfcModelImportedConstructionTree
{
    /// <summary>
    /// Marks the root's parent entry; real numbers start at 0, so -1 cannot clash with one.
    /// </summary>
    private const int NoParent = -1;

    /// <summary>
    /// The three lists are parallel: index n of each describes node n.
    /// </summary>
    private readonly ConstantList<IfcModelImportedConstruction> _constructions;
    private readonly ConstantList<int> _parentNumbers;
    private readonly ConstantList<ConstantList<int>> _childNumbersByNumber;

    private IfcModelImportedConstructionTree(ConstantList<IfcModelImportedConstruction> constructions, ConstantList<int> parentNumbers, IReadOnlyList<IReadOnlyList<int>> childNumbersByNumber)
    {
        _constructions = constructions;
        _parentNumbers = parentNumbers;
        // The builder's mutable child lists are turned into constant lists here, so later changes
        // to the List<int> objects do not reach the tree.
        _childNumbersByNumber = childNumbersByNumber.ToConstantList(childNumbers => childNumbers.ToConstantList(childNumber => childNumber));
    }

    public static Builder CreateBuilder(IfcModelImportedConstruction root)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(root.IsValid, nameof(root));

        return new(root);
    }

    public Node GetNode(NodeNumber number)
    {
        // Valid numbers run from 0 to Count - 1; with 3 constructions, a number of 3 throws.
        Guard.ThrowIf.Argument.OutOfRange(number.Value, 0, _constructions.Count - 1, nameof(number));

        return new Node(this, number.Value);
    }

    /// <summary>
    /// Numbers parts in append order, so a parent always has a lower number than its children.
    /// </summary>
    public sealed class Builder
    {
        private ConstantList<IfcModelImportedConstruction>.Builder _constructionsBuilder = ConstantList.CreateBuilder<IfcModelImportedConstruction>(0);
        private ConstantList<int>.Builder _parentNumbersBuilder = ConstantList.CreateBuilder<int>(0);
        private readonly List<List<int>> _childNumbersByNumber = [];
        private bool _isMovedToTree;

        /// <summary>
        /// The root is appended first, so it always gets number 0 and the NoParent marker.
        /// </summary>
        internal Builder(IfcModelImportedConstruction root) => Append(root, NoParent);

        public NodeNumber AddChild(NodeNumber parentNumber, IfcModelImportedConstruction construction)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(construction.IsValid, nameof(construction));

            ThrowIfMovedToTree();
            // The parent must already exist, which keeps every parent numbered below its children
            // and rules out cycles.
            Guard.ThrowIf.Argument.OutOfRange(parentNumber.Value, 0, _constructionsBuilder.Count - 1, nameof(parentNumber));

            return new NodeNumber(Append(construction, parentNumber.Value));
        }

        public IfcModelImportedConstructionTree MoveToTree()
        {
            ThrowIfMovedToTree();
            // The flag is set before the list builders are handed over by MoveToConstant, so any
            // later AddChild or MoveToTree call throws.
            _isMovedToTree = true;

            return new(_constructionsBuilder.MoveToConstant(), _parentNumbersBuilder.MoveToConstant(), _childNumbersByNumber);
        }

        private int Append(IfcModelImportedConstruction construction, int parentNumber)
        {
            // The new number is the count before adding: root 0, first child 1, second child 2.
            int number = _constructionsBuilder.Count;

            _constructionsBuilder.Add(construction);
            _parentNumbersBuilder.Add(parentNumber);
            // Every node gets its own empty child list, so a leaf also has an entry and lookup by
            // number never misses.
            _childNumbersByNumber.Add([]);

            if (parentNumber != NoParent)
            {
                // Children are recorded in append order, which is the order Children and
                // SelectSubtree yield them.
                _childNumbersByNumber[parentNumber].Add(number);
            }

            return number;
        }

        private void ThrowIfMovedToTree()
        {
            if (_isMovedToTree)
            {
                throw new InvalidOperationException("Imported construction tree builder is already moved to tree");
            }
        }
    }

    /// <summary>
    /// A handle pairing a tree with a number; default(Node) has no tree and throws on member access.
    /// </summary>
    public readonly struct Node : IEquatable<Node>
    {
        private readonly IfcModelImportedConstructionTree _tree;
        private readonly int _number;

        internal Node(IfcModelImportedConstructionTree tree, int number)
        {
            Guard.ThrowIf.Argument.IsNull(tree, nameof(tree));

            _tree = tree;
            _number = number;
        }

        public bool IsValid => _tree != null;

        public NodeNumber Number
        {
            get
            {
                // Reading Tree makes Number throw on a default node, which would otherwise report
                // number 0.
                _ = Tree;

                return new NodeNumber(_number);
            }
        }

        public IfcModelImportedConstruction Construction => Tree._constructions[_number];

        public IEnumerable<Node> Children
        {
            get
            {
                var tree = Tree;
                // The tree is copied to a local because a lambda inside a struct member cannot
                // capture this.
                return tree._childNumbersByNumber[_number].AsEnumerable().Select(childNumber => new Node(tree, childNumber));
            }
        }

        private IfcModelImportedConstructionTree Tree => _tree ?? throw new InvalidOperationException("Imported construction tree node is not initialized");

        public static bool operator ==(Node left, Node right) => left.Equals(right);
        public static bool operator !=(Node left, Node right) => !(left.Equals(right));

        public bool TryGetParent(out Node parent)
        {
            int parentNumber = Tree._parentNumbers[_number];
            // The root yields default(Node), whose IsValid is false.
            parent = parentNumber == NoParent ? default : new Node(_tree, parentNumber);

            return parentNumber != NoParent;
        }

        /// <summary>
        /// This node, then its descendants, parents before their children.
        /// </summary>
        public IEnumerable<Node> SelectSubtree()
        {
            // Each level of recursion nests another iterator, so yielding a deep node passes
            // through one iterator per ancestor.
            yield return new Node(Tree, _number);

            foreach (var child in Children)
            {
                foreach (var node in child.SelectSubtree())
                {
                    yield return node;
                }
            }
        }

        /// <summary>
        /// Throws when either node is default, since both sides read Tree.
        /// </summary>
        public bool IsInSameTreeAs(Node other) => ReferenceEquals(Tree, other.Tree);

        /// <summary>
        /// Reads _tree directly, so two default nodes compare equal without throwing.
        /// </summary>
        public bool Equals(Node other) => ReferenceEquals(_tree, other._tree) && _number == other._number;
        public override bool Equals(object? obj) => (obj is Node node) && Equals(node);
        public override int GetHashCode() => HashCode.Combine(_tree, _number);
    }

    public readonly record struct NodeNumber(int Value);
}

/*
 * Stores an immutable tree of construction infos as parallel lists indexed by a dense node number,
 * with the root at number 0. The nested Builder appends nodes one at a time, each under an already
 * added parent, and MoveToTree hands its lists to the private constructor, which turns the child
 * number lists into lists of Node handles. Node is a small struct holding the tree and a number;
 * it reads the construction, children and parent back through the tree's lists, and NodeNumber
 * lets callers address nodes without holding a handle.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.Commands.IfcModelConstructions;

public sealed partial class IfcModelConstructionProductTree
{
    /// <summary>
    /// Parent number stored for the root; no other node can get it, because AddChild only accepts
    /// parents from 0 to Count - 1.
    /// </summary>
    private const int NoParent = -1;

    private readonly ConstantList<IfcModelConstructionInfo> _constructions;
    private readonly ConstantList<int> _parentNumbers;
    private readonly ConstantList<Node> _nodes;
    private readonly ConstantList<ConstantList<Node>> _childrenByNumber;

    private IfcModelConstructionProductTree(ConstantList<IfcModelConstructionInfo> constructions, ConstantList<int> parentNumbers, IReadOnlyList<IReadOnlyList<int>> childNumbersByNumber)
    {
        _constructions = constructions;
        _parentNumbers = parentNumbers;
        // Nodes must exist before the next line runs, because the child lists are built by
        // indexing _nodes with each child number.
        _nodes = CreateNodes(this, constructions.Count);
        _childrenByNumber = childNumbersByNumber.ToConstantList(childNumbers => childNumbers.ToConstantList(childNumber => _nodes[childNumber]));
    }

    public ConstantList<Node> Nodes => _nodes;

    /// <summary>
    /// Number 0 always exists, since the builder appends the root in its constructor before any
    /// child.
    /// </summary>
    public Node Root => _nodes[0];

    public Node GetNode(NodeNumber number) => _nodes[number.Value];

    public static Builder CreateBuilder(IfcModelConstructionInfo root)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(root.IsValid, nameof(root));

        return new(root);
    }

    private static ConstantList<Node> CreateNodes(IfcModelConstructionProductTree tree, int count)
    {
        var nodesBuilder = ConstantList.CreateBuilder<Node>(count);

        for (int i = 0; i < count; i++)
        {
            nodesBuilder.Add(new Node(tree, i));
        }

        return nodesBuilder.MoveToConstant();
    }

    private IfcModelConstructionInfo GetConstruction(int number) => _constructions[number];

    private ConstantList<Node> GetChildren(int number) => _childrenByNumber[number];

    public sealed class Builder
    {
        private ConstantList<IfcModelConstructionInfo>.Builder _constructionsBuilder = ConstantList.CreateBuilder<IfcModelConstructionInfo>(0);
        private ConstantList<int>.Builder _parentNumbersBuilder = ConstantList.CreateBuilder<int>(0);
        private readonly List<List<int>> _childNumbersByNumber = [];
        private bool _isMovedToTree;

        internal Builder(IfcModelConstructionInfo root)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(root.IsValid, nameof(root));

            // The root takes number 0 and is the only node appended with NoParent.
            Append(root, parentNumber: NoParent);
        }

        public NodeNumber AddChild(NodeNumber parentNumber, IfcModelConstructionInfo construction)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(construction.IsValid, nameof(construction));

            ThrowIfMovedToTree();
            // A parent must already be appended, so every node's number is greater than its
            // parent's. Example: root 0, AddChild(0) gives 1, AddChild(1) gives 2, AddChild(0)
            // gives 3, and node 0's children become [1, 3] in that order.
            Guard.ThrowIf.Argument.OutOfRange(parentNumber.Value, 0, _constructionsBuilder.Count - 1, nameof(parentNumber));

            return new NodeNumber(Append(construction, parentNumber.Value));
        }

        public IfcModelConstructionProductTree MoveToTree()
        {
            ThrowIfMovedToTree();
            // Once set, AddChild and another MoveToTree throw, because the list builders have
            // already been moved into the tree.
            _isMovedToTree = true;

            return new(_constructionsBuilder.MoveToConstant(), _parentNumbersBuilder.MoveToConstant(), _childNumbersByNumber);
        }

        private int Append(IfcModelConstructionInfo construction, int parentNumber)
        {
            // The new number equals the current count, so it is also this node's index in all
            // three parallel lists.
            int number = _constructionsBuilder.Count;

            _constructionsBuilder.Add(construction);
            _parentNumbersBuilder.Add(parentNumber);
            // Every node gets a child list, even a leaf, so the list stays indexable by any node
            // number.
            _childNumbersByNumber.Add([]);

            if (parentNumber != NoParent)
            {
                _childNumbersByNumber[parentNumber].Add(number);
            }

            return number;
        }

        private void ThrowIfMovedToTree()
        {
            if (_isMovedToTree)
            {
                throw new InvalidOperationException("Construction product tree builder is already moved to tree");
            }
        }
    }

    /// <summary>
    /// A default Node has no tree; IsValid is then false and Number, Construction, Children and
    /// TryGetParent throw.
    /// </summary>
    public readonly struct Node : IEquatable<Node>
    {
        private readonly IfcModelConstructionProductTree _tree;
        private readonly int _number;

        internal Node(IfcModelConstructionProductTree tree, int number)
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
                ThrowIfNotValid();

                return new NodeNumber(_number);
            }
        }
        public IfcModelConstructionInfo Construction
        {
            get
            {
                ThrowIfNotValid();

                return _tree.GetConstruction(_number);
            }
        }
        public ConstantList<Node> Children
        {
            get
            {
                ThrowIfNotValid();

                return _tree.GetChildren(_number);
            }
        }

        public static bool operator ==(Node left, Node right) => left.Equals(right);
        public static bool operator !=(Node left, Node right) => !(left.Equals(right));

        /// <summary>
        /// Nodes are equal only when they refer to the same tree instance and the same number, so
        /// equal numbers from different trees differ.
        /// </summary>
        public bool Equals(Node other) => ReferenceEquals(_tree, other._tree) && _number == other._number;
        public override bool Equals(object obj) => (obj is Node node) && Equals(node);
        public override int GetHashCode() => HashCode.Combine(_tree, _number);

        public bool TryGetParent(out Node parent)
        {
            ThrowIfNotValid();

            int parentNumber = _tree._parentNumbers[_number];
            // For the root the out value is default(Node), which is not valid.
            parent = parentNumber == NoParent ? default : _tree._nodes[parentNumber];

            return parentNumber != NoParent;
        }

        internal bool IsNodeOf(IfcModelConstructionProductTree tree)
        {
            Guard.ThrowIf.Argument.IsNull(tree, nameof(tree));

            return ReferenceEquals(_tree, tree);
        }

        private void ThrowIfNotValid()
        {
            if (_tree == null)
            {
                throw new InvalidOperationException("Construction product tree node is not initialized");
            }
        }
    }

    public readonly record struct NodeNumber(int Value);
}

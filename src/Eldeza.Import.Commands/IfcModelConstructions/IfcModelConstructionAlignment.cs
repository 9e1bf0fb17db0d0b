namespace Eldeza.Import.Commands.IfcModelConstructions;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;

using System;
using System.Collections.Generic;


/// <summary>
///   Представляет результат сопоставления всех узлов поддерева файловой структуры и поддерева структуры модели.
/// </summary>
public sealed class IfcModelConstructionAlignment
{
    /// <summary>
    /// Maps each aligned imported node to the product tree node it was matched with; unaligned
    /// nodes have no entry here.
    /// </summary>
    private readonly ConstantDictionary<IfcModelImportedConstructionTree.NodeNumber, IfcModelConstructionProductTree.NodeNumber> _constructionNumbersByNodeNumber;
    /// <summary>
    /// Product tree nodes already claimed by some aligned imported node.
    /// </summary>
    private readonly ConstantSet<IfcModelConstructionProductTree.NodeNumber> _usedConstructionNumbers;


    private IfcModelConstructionAlignment (IfcModelImportedConstructionTree.Node importedRoot,
                                           IfcModelConstructionProductTree productTree,
                                           TransformationMatrix importedTreePlacementInProductTree,
                                           ConstantDictionary<IfcModelImportedConstructionTree.NodeNumber, IfcModelConstructionProductTree.NodeNumber> constructionNumbersByNodeNumber,
                                           ConstantSet<IfcModelConstructionProductTree.NodeNumber> usedConstructionNumbers,
                                           ConstantList<IfcModelConstructionUnalignedNode> unalignedNodes)
    {
        ImportedRoot = importedRoot;
        ProductTree = productTree;
        ImportedTreePlacementInProductTree = importedTreePlacementInProductTree;
        _constructionNumbersByNodeNumber = constructionNumbersByNodeNumber;
        _usedConstructionNumbers = usedConstructionNumbers;
        UnalignedNodes = unalignedNodes;
    }


    public IfcModelImportedConstructionTree.Node ImportedRoot { get; }


    public IfcModelConstructionProductTree ProductTree { get; }


    public TransformationMatrix ImportedTreePlacementInProductTree { get; }


    public ConstantList<IfcModelConstructionUnalignedNode> UnalignedNodes { get; }


    /// <summary>
    /// True only when every added node found a construction; an alignment holding just the root
    /// counts as complete.
    /// </summary>
    public bool IsCompletelyAligned => UnalignedNodes.Count == 0;


    public static Builder CreateBuilder (IfcModelImportedConstructionTree.Node importedRoot,
                                         IfcModelConstructionProductTree productTree,
                                         TransformationMatrix importedTreePlacementInProductTree)
    {
        #region Предусловия

        // Validates the same arguments as the builder constructor, so a bad argument fails before
        // a builder exists.
        Guard.ThrowIf.Argument.IsStructNotInitialized(importedRoot.IsValid, nameof(importedRoot));
        Guard.ThrowIf.Argument.IsNull(productTree, nameof(productTree));
        Guard.ThrowIf.Argument.IsNull(importedTreePlacementInProductTree, nameof(importedTreePlacementInProductTree));

        #endregion

        return new Builder(importedRoot, productTree, importedTreePlacementInProductTree);
    }


    /// <summary>
    ///   Инструмент создания сопоставления всех узлов поддерева файловой структуры
    ///   и поддерева структуры модели.
    /// </summary>
    public sealed class Builder
    {
        private readonly IfcModelImportedConstructionTree.Node _importedRoot;
        private readonly IfcModelConstructionProductTree _productTree;
        private readonly TransformationMatrix _importedTreePlacementInProductTree;

        /// <summary>
        /// Mirrors the unaligned list as a set, so lookups during validation take constant time
        /// instead of scanning the list.
        /// </summary>
        private readonly HashSet<IfcModelImportedConstructionTree.NodeNumber> _unalignedNodeNumbers = new();
        private ConstantDictionary<IfcModelImportedConstructionTree.NodeNumber, IfcModelConstructionProductTree.NodeNumber>.Builder _constructionNumbersByNodeNumberBuilder = ConstantDictionary.CreateBuilder<IfcModelImportedConstructionTree.NodeNumber, IfcModelConstructionProductTree.NodeNumber>(0);
        private ConstantSet<IfcModelConstructionProductTree.NodeNumber>.Builder _usedConstructionNumbersBuilder = ConstantSet.CreateBuilder<IfcModelConstructionProductTree.NodeNumber>(0);
        private ConstantList<IfcModelConstructionUnalignedNode>.Builder _unalignedNodesBuilder = ConstantList.CreateBuilder<IfcModelConstructionUnalignedNode>(0);

        /// <summary>
        /// Counts both aligned and unaligned additions; compared against the subtree walk to detect
        /// nodes added from outside the subtree.
        /// </summary>
        private int _addedNodesCount;
        /// <summary>
        /// Once set, every mutating or building call throws, because the collected builders have
        /// already been moved into the result.
        /// </summary>
        private bool _isMovedToAlignment;


        internal Builder (IfcModelImportedConstructionTree.Node importedRoot,
                          IfcModelConstructionProductTree productTree,
                          TransformationMatrix importedTreePlacementInProductTree)
        {
            #region Предусловия

            Guard.ThrowIf.Argument.IsStructNotInitialized(importedRoot.IsValid, nameof(importedRoot));
            Guard.ThrowIf.Argument.IsNull(productTree, nameof(productTree));
            Guard.ThrowIf.Argument.IsNull(importedTreePlacementInProductTree, nameof(importedTreePlacementInProductTree));

            #endregion

            _importedRoot = importedRoot;
            _productTree = productTree;
            _importedTreePlacementInProductTree = importedTreePlacementInProductTree;
        }


        /// <summary>
        ///   Добавление сопоставленного узла и сопоставленной конструкции.
        /// </summary>
        /// <param name="node"> Узел импортированной файловой структуры. </param>
        /// <param name="construction"> Сопоставленная конструкция. </param>
        public void AddAligned (IfcModelImportedConstructionTree.Node node, IfcModelConstructionProductTree.Node construction)
        {
            #region Предусловия

            Guard.ThrowIf.Argument.IsStructNotInitialized(node.IsValid, nameof(node));
            Guard.ThrowIf.Argument.IsStructNotInitialized(construction.IsValid, nameof(construction));
            ThrowIfMovedToAlignment();
            // Rejects nodes from another tree and nodes already added as aligned or unaligned, so
            // each node is described at most once.
            ThrowIfNodeCannotBeAdded(node);
            // The construction must belong to this alignment's product tree. Nothing here stops
            // two imported nodes from sharing one construction, since the used set just absorbs
            // the duplicate.
            Guard.ThrowIf.Precondition.Failed(construction.IsNodeOf(_productTree), "The aligned construction must be a node of the product tree of the alignment");

            #endregion

            _constructionNumbersByNodeNumberBuilder.Add(node.Number, construction.Number);
            _usedConstructionNumbersBuilder.Add(construction.Number);
            _addedNodesCount += 1;
        }


        /// <summary>
        ///   Добавление несопоставленного узла.
        /// </summary>
        /// <param name="node"> Узел импортированной файловой структуры. </param>
        /// <param name="comparedConstructions"> Сравниваемые конструкции. </param>
        public void AddUnaligned (IfcModelImportedConstructionTree.Node node, ConstantList<IfcModelConstructionProductTree.Node> comparedConstructions)
        {
            #region Предусловия

            Guard.ThrowIf.Argument.IsStructNotInitialized(node.IsValid, nameof(node));
            Guard.ThrowIf.Argument.IsStructNotInitialized(comparedConstructions.IsValid, nameof(comparedConstructions));
            ThrowIfMovedToAlignment();
            ThrowIfNodeCannotBeAdded(node);
            // Every compared construction is checked up front; its kind and position under the
            // parent are checked only in MoveToAlignment, once parent alignments are known.
            foreach (var comparedConstruction in comparedConstructions)
            {
                Guard.ThrowIf.Precondition.Failed(comparedConstruction.IsValid && comparedConstruction.IsNodeOf(_productTree), "The compared construction must be a node of the product tree of the alignment");
            }

            #endregion

            _unalignedNodeNumbers.Add(node.Number);
            _unalignedNodesBuilder.Add(new IfcModelConstructionUnalignedNode(node, comparedConstructions));
            _addedNodesCount += 1;
        }


        /// <summary>
        ///   Перемещение добавленных узлов в объект сопоставления файловой структуры и структуры модели
        ///   с последующим освобождением ресурсов инструмента.
        /// </summary>
        /// <returns> Созданный объект сопоставления. </returns>
        public IfcModelConstructionAlignment MoveToAlignment ()
        {
            // Checks run in this order: reuse, then subtree shape, then compared constructions.
            // The last check relies on every unaligned node having an aligned parent, which the
            // subtree check guarantees.
            ThrowIfMovedToAlignment();
            ThrowIfSubtreeIsNotDescribed();
            ThrowIfComparedConstructionsCannotBePairs();

            // Set before the builders are moved, so any later call fails fast instead of touching
            // emptied builders.
            _isMovedToAlignment = true;
            return new IfcModelConstructionAlignment(
                _importedRoot,
                _productTree,
                _importedTreePlacementInProductTree,
                _constructionNumbersByNodeNumberBuilder.MoveToConstant(),
                _usedConstructionNumbersBuilder.MoveToConstant(),
                _unalignedNodesBuilder.MoveToConstant());
        }


        /// <summary>
        ///   Осуществление проверок об описании структуры поддерева: с сопоставленным корнем в узле импортированного корня поддерева,
        ///   с сопоставленным или несопоставленным непосредственным родителем каждого добавленного сопоставленного или несопоставленного узла,
        ///   а также, что назначена конструкция для каждого сопоставленного узла.
        /// </summary>
        private void ThrowIfSubtreeIsNotDescribed ()
        {
            int describedNodesCount = 0;
            foreach (var node in _importedRoot.SelectSubtree())
            {
                var isAligned = TryGetConstruction(node, out var construction);
                var isNodeDescribed = isAligned || IsUnaligned(node);

                // The root is the only node allowed without a described parent, and it must map
                // exactly to the product tree root.
                if (node == _importedRoot)
                {
                    Guard.ThrowIf.Precondition.Failed(isAligned, "The imported root of the alignment must be aligned");
                    Guard.ThrowIf.Precondition.Failed(construction == _productTree.Root, "The imported root of the alignment must be aligned to the root of the product tree");
                }
                else
                {
                    var parentConstruction = new IfcModelConstructionProductTree.Node();
                    var hasAlignedParent = node.TryGetParent(out var parentNode) && TryGetConstruction(parentNode, out parentConstruction);
                    // A node is described exactly when its parent is aligned. For example, if A is
                    // aligned and its child B is unaligned, then B's children must not be added,
                    // and every child of A must be added.
                    Guard.ThrowIf.Precondition.Failed(isNodeDescribed == hasAlignedParent, "A node must be added to the alignment exactly when its parent is aligned");
                    // An aligned node's construction must match its kind and lie somewhere below
                    // the parent's construction, not necessarily as a direct child.
                    Guard.ThrowIf.Precondition.Failed(!isAligned || CanBePairUnder(node, construction, parentConstruction), "The aligned construction must be of the node kind under the parent construction");
                }

                if (isNodeDescribed)
                {
                    describedNodesCount += 1;
                }
            }

            // The walk counts only nodes inside the subtree. If fewer are counted than were added,
            // some added node lies in the same tree but outside this subtree.
            Guard.ThrowIf.Precondition.Failed(describedNodesCount == _addedNodesCount, "Every node of the alignment must belong to the subtree of the imported root");
        }


        /// <summary>
        ///   Осуществление проверок о том, что все сравниваемые с несопоставленными узлами конструкции назначаются
        ///   под родителем предполагаемой конструкции несопоставленного узла, и они имеют такую же виду, как и
        ///   несопоставленный узел.
        /// </summary>
        private void ThrowIfComparedConstructionsCannotBePairs ()
        {
            for (int i = 0; i < _unalignedNodesBuilder.Count; ++i)
            {
                var unalignedNode = _unalignedNodesBuilder[i];
                // This cannot fail after ThrowIfSubtreeIsNotDescribed has passed, hence it is an
                // invariant rather than a precondition.
                var parentConstruction = GetParentConstruction(unalignedNode.Node);
                foreach (var comparedConstruction in unalignedNode.ComparedConstructions)
                {
                    Guard.ThrowIf.Precondition.Failed(CanBePairUnder(unalignedNode.Node, comparedConstruction, parentConstruction), "The compared construction must be of the node kind under the parent construction");
                }
            }
        }


        /// <summary>
        ///   Осуществление проверок о том, что добавляемый узел принадлежит поддереву, для которого
        ///   создаётся сопоставление, и он ещё не был ранее добавлен.
        /// </summary>
        /// <param name="node"> Узел импортированной файловой структуры. </param>
        private void ThrowIfNodeCannotBeAdded (IfcModelImportedConstructionTree.Node node)
        {
            Guard.ThrowIf.Precondition.Failed(node.IsInSameTreeAs(_importedRoot), "The node must belong to the tree of the imported root of the alignment");
            Guard.ThrowIf.Precondition.Failed(!IsAligned(node) && !IsUnaligned(node), "The node is already added to the alignment");
        }


        /// <summary>
        ///   Получение сопоставленной конструкции непосредственного родителя несопоставленного узла.
        /// </summary>
        /// <param name="node"> Несопоставленный узел импортированной файловой структуры. </param>
        /// <returns> Сопоставленная конструкция непосредственного родителя узла. </returns>
        private IfcModelConstructionProductTree.Node GetParentConstruction (IfcModelImportedConstructionTree.Node node)
        {
            var result = new IfcModelConstructionProductTree.Node();
            // Guard.ThrowIf.Invariant marks a broken internal assumption, not bad caller input.
            Guard.ThrowIf.Invariant.Failed(node.TryGetParent(out var parentNode) && TryGetConstruction(parentNode, out result), "The unaligned node lies under an aligned node");
            return result;
        }


        /// <summary>
        ///   Получение конструкции для указанного узла импортированной файловой структуры, если она есть.
        /// </summary>
        /// <param name="node"> Узел импортированной файловой структуры. </param>
        /// <param name="construction"> Найденная конструкция. </param>
        /// <returns>
        ///   <see langword="true"/> - если найдена конструкция для указанного узла, иначе <see langword="false"/>.
        ///   Если не удалось найти, записывается дефолтное неконструктивное значение.
        /// </returns>
        private bool TryGetConstruction (IfcModelImportedConstructionTree.Node node, out IfcModelConstructionProductTree.Node construction)
        {
            if (_constructionNumbersByNodeNumberBuilder.TryGetValue(node.Number, out var constructionNumber))
            {
                construction = _productTree.GetNode(constructionNumber);
                return true;
            }

            // A default node is returned on a miss; callers must check the boolean before using
            // it.
            construction = new IfcModelConstructionProductTree.Node();
            return false;
        }


        /// <summary>
        ///   Проверка, является ли сопоставленным указанный узел.
        /// </summary>
        /// <param name="node"> Узел импортированной файловой структуры. </param>
        /// <returns>
        ///   <see langword="true"/> - если указанный <paramref name="node"/> является сопоставленным.
        ///   Иначе, <see langword="false"/>.
        /// </returns>
        private bool IsAligned (IfcModelImportedConstructionTree.Node node) => _constructionNumbersByNodeNumberBuilder.TryGetValue(node.Number, out _);


        /// <summary>
        ///   Проверка, является ли несопоставленным указанный узел.
        /// </summary>
        /// <param name="node"> Узел импортированной файловой структуры. </param>
        /// <returns>
        ///   <see langword="true"/> - если указанный <paramref name="node"/> является несопоставленным.
        ///   Иначе, <see langword="false"/>.
        /// </returns>
        private bool IsUnaligned (IfcModelImportedConstructionTree.Node node) => _unalignedNodeNumbers.Contains(node.Number);


        /// <summary>
        /// Returns true when the construction has the node's kind and the parent construction
        /// appears among its strict ancestors at any depth. A construction that is itself the
        /// parent construction, or that has no parent, never qualifies.
        /// </summary>
        private static bool CanBePairUnder (IfcModelImportedConstructionTree.Node node, IfcModelConstructionProductTree.Node construction, IfcModelConstructionProductTree.Node parentConstruction)
        {
            if (construction.Construction.Kind != node.Construction.Kind)
            {
                return false;
            }

            var ancestor = construction;
            // Climbs from the construction toward the root, so the cost is linear in its depth.
            while (ancestor.TryGetParent(out var nextAncestor))
            {
                if (nextAncestor == parentConstruction)
                {
                    return true;
                }

                ancestor = nextAncestor;
            }

            return false;
        }


        private void ThrowIfMovedToAlignment ()
        {
            if (_isMovedToAlignment)
            {
                throw new InvalidOperationException("Construction alignment builder is already moved to alignment");
            }
        }
    }
}

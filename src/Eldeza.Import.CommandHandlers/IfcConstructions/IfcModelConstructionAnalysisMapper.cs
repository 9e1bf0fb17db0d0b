/*
 * Turns an analysis of an imported IFC construction tree into the model-side
 * IfcModelConstructionAnalysis. Map first settles the outcomes that have no minimal root.
 * Otherwise it rebuilds the file's construction tree, indexes the destination constructions once
 * in an InsertionTargetInfo, and maps the existing root and every root candidate against that
 * shared tree and index. Imported node numbers are carried over by value, so lookups in the
 * rebuilt tree depend on it numbering nodes as the imported tree does. Each candidate alignment
 * gets its own product tree, whose node numbers are checked against the product constructions.
 */
using System.Collections.Generic;
using Eldeza.Constructions;
using Eldeza.Functional;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.Import.Constructions;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcConstructions;

internal static class IfcModelConstructionAnalysisMapper
{
  public static IfcModelConstructionAnalysis Map(IfcStructureBuilding.IfcSpatialTree ifcSpatialTree,
    ImportedConstructionAnalysis analysis)
  {
    Guard.ThrowIf.Argument.IsNull(ifcSpatialTree);
    Guard.ThrowIf.Argument.IsNull(analysis);

    // Without a minimal root there is nothing to place, and the outcome only records whether the
    // spatial tree still holds objects in its nodes (unsupported structure) or holds none.
    if (!analysis.MinimalRoot.HasValue)
    {
      return ifcSpatialTree.HasObjectsInNodes
        ? IfcModelConstructionAnalysis.UnsupportedStructure()
        : IfcModelConstructionAnalysis.WithoutObjectsInConstructions();
    }

    // The file tree and insertion target index are built once and shared, so the existing root and
    // all candidates refer to nodes of this one tree.
    var fileTree = MapFileTree(ifcSpatialTree.ConstructionTree);
    var insertionTargetInfo = new InsertionTargetInfo(analysis.DestinationConstructions);

    var existingRoot =
      analysis.ExistingRoot.HasValue
        ? new Optional<IfcModelConstructionCandidate>(
          MapCandidate(fileTree, insertionTargetInfo, analysis.ExistingRoot.Value))
        : Optional<IfcModelConstructionCandidate>.None;

    // The minimal root is looked up in the rebuilt tree by its imported number.
    return IfcModelConstructionAnalysis.WithMinimalRoot(
      fileTree.GetNode(MapNodeNumber(analysis.MinimalRoot.Value)), existingRoot,
      MapCandidates(fileTree, insertionTargetInfo, analysis.RootCandidates));
  }

  /// <summary>
  /// The root seeds the builder, and each node with a parent is added under its parent's number;
  /// the root itself fails TryGetParent and is skipped. Parents must appear before their children
  /// in tree.Nodes. Later lookups through MapNodeNumber find the right node only when AddChild
  /// numbers nodes in the order they are listed.
  /// </summary>
  private static IfcModelImportedConstructionTree MapFileTree(ImportedConstructionTree tree)
  {
    var treeBuilder = IfcModelImportedConstructionTree.CreateBuilder(MapConstruction(tree.Root.Construction));
    foreach (var node in tree.Nodes)
    {
      if (node.TryGetParent(out var parent))
      {
        treeBuilder.AddChild(MapNodeNumber(parent.Number), MapConstruction(node.Construction));
      }
    }

    return treeBuilder.MoveToTree();
  }

  private static IfcModelImportedConstruction MapConstruction(ImportedConstruction construction)
  {
    return new IfcModelImportedConstruction(construction.Kind, construction.Placement, construction.Name);
  }

  /// <summary>
  /// Copies only the raw value and does not check that the number exists in the rebuilt tree.
  /// </summary>
  private static IfcModelImportedConstructionTree.NodeNumber MapNodeNumber(ImportedConstructionTree.NodeNumber number)
  {
    return new IfcModelImportedConstructionTree.NodeNumber(number.Value);
  }

  private static IfcModelImportedConstructionTree.Node MapNode(IfcModelImportedConstructionTree fileTree,
    ImportedConstructionTree.Node node)
  {
    return fileTree.GetNode(MapNodeNumber(node.Number));
  }

  private static ConstantList<IfcModelConstructionCandidate> MapCandidates(
    IfcModelImportedConstructionTree fileTree, InsertionTargetInfo insertionTargetInfo,
    ConstantList<ImportedConstructionRootCandidate> candidates)
  {
    var modelCandidates = ConstantList.CreateBuilder<IfcModelConstructionCandidate>(candidates.Count);
    foreach (var candidate in candidates)
    {
      modelCandidates.Add(MapCandidate(fileTree, insertionTargetInfo, candidate));
    }

    return modelCandidates.MoveToConstant();
  }

  /// <summary>
  /// The alignment is optional, but insertion targets are always mapped through the shared index.
  /// </summary>
  private static IfcModelConstructionCandidate MapCandidate(IfcModelImportedConstructionTree fileTree,
    InsertionTargetInfo insertionTargetInfo, ImportedConstructionRootCandidate candidate)
  {
    var modelAlignment = candidate.Alignment.HasValue
      ? new Optional<IfcModelConstructionAlignment>(MapAlignment(fileTree, candidate.Alignment.Value))
      : Optional<IfcModelConstructionAlignment>.None;
    return new IfcModelConstructionCandidate(candidate.ConstructionProduct, candidate.Name,
      MapInsertionTargets(insertionTargetInfo, candidate.InsertionTargets), modelAlignment);
  }

  private static ConstantList<IfcModelConstructionInsertionTarget> MapInsertionTargets(
    InsertionTargetInfo insertionTargetInfo, ConstantList<ConstructionInTree> insertionTargets)
  {
    var result = ConstantList.CreateBuilder<IfcModelConstructionInsertionTarget>(insertionTargets.Count);
    foreach (var target in insertionTargets)
    {
      result.Add(insertionTargetInfo.MapInsertionTarget(target));
    }

    return result.MoveToConstant();
  }

  /// <summary>
  /// Builds the alignment over a fresh product tree. The imported root and its placement in the
  /// product anchor it, each aligned pair links one file node to one product node, and each
  /// unaligned file node keeps the product nodes it was compared against.
  /// </summary>
  private static IfcModelConstructionAlignment MapAlignment(IfcModelImportedConstructionTree fileTree,
    ImportedConstructionTreeAlignment alignment)
  {
    var productTree = MapProductTree(alignment.ProductConstructions);
    var alignmentBuilder = IfcModelConstructionAlignment.CreateBuilder(
      MapNode(fileTree, alignment.ImportedRoot), productTree, alignment.ImportedTreePlacementInProduct);
    foreach (var pair in alignment.AlignedNodes)
    {
      alignmentBuilder.AddAligned(MapNode(fileTree, pair.Node), MapProductTreeNode(productTree,
        pair.AlignedConstruction));
    }

    foreach (var unaligned in alignment.UnalignedNodes)
    {
      alignmentBuilder.AddUnaligned(MapNode(fileTree, unaligned.Node),
        MapProductTreeNodes(productTree, unaligned.ComparedConstructions));
    }

    return alignmentBuilder.MoveToAlignment();
  }

  /// <summary>
  /// Expects a non-empty list ordered root first: index 0 becomes the root and each later
  /// construction is added under its parent number.
  /// </summary>
  private static IfcModelConstructionProductTree MapProductTree(
    ConstantList<ConstructionInProductTree> constructionsRootFirst)
  {
    var treeBuilder =
      IfcModelConstructionProductTree.CreateBuilder(MapConstructionInfo(constructionsRootFirst[0]));
    for (var i = 1; i < constructionsRootFirst.Count; ++i)
    {
      var construction = constructionsRootFirst[i];
      Guard.ThrowIf.Invariant.Failed(
        construction.TryGetParentNumber(out var parentNumber),
        "Only the first product construction is the root");
      // The number AddChild assigns must equal the construction's own Number, because
      // MapProductTreeNode later finds nodes by that Number alone.
      Guard.ThrowIf.Invariant.Failed(
        treeBuilder.AddChild(new IfcModelConstructionProductTree.NodeNumber(parentNumber),
          MapConstructionInfo(construction)).Value == construction.Number,
        "Product tree nodes must be numbered as product constructions");
    }

    return treeBuilder.MoveToTree();
  }

  private static IfcModelConstructionProductTree.Node MapProductTreeNode(
    IfcModelConstructionProductTree productTree, ConstructionInProductTree construction)
  {
    return productTree.GetNode(new IfcModelConstructionProductTree.NodeNumber(construction.Number));
  }

  private static ConstantList<IfcModelConstructionProductTree.Node> MapProductTreeNodes(
    IfcModelConstructionProductTree productTree, ConstantList<ConstructionInProductTree> constructions)
  {
    var result = ConstantList.CreateBuilder<IfcModelConstructionProductTree.Node>(constructions.Count);
    foreach (var construction in constructions)
    {
      result.Add(MapProductTreeNode(productTree, construction));
    }

    return result.MoveToConstant();
  }

  /// <summary>
  /// Both overloads copy kind, placement and path; they differ only in the source type.
  /// </summary>
  private static IfcModelConstructionInfo MapConstructionInfo(ConstructionInTree construction)
  {
    return new IfcModelConstructionInfo(construction.ConstructionKind, construction.Placement, construction.Path);
  }

  private static IfcModelConstructionInfo MapConstructionInfo(ConstructionInProductTree construction)
  {
    return new IfcModelConstructionInfo(construction.ConstructionKind, construction.Placement, construction.Path);
  }

  /// <summary>
  /// Index over the destination constructions, built once per Map call. It groups constructions by
  /// owner, gives each one reachable from the root its depth-first position, and answers the owner
  /// chain, siblings and subtree of an insertion target.
  /// </summary>
  private sealed class InsertionTargetInfo
  {
    private readonly ProductInstanceId _rootId;
    private readonly Dictionary<ProductInstanceId, DestinationConstruction> _constructionsById;

    /// <summary>
    /// Keyed by GetBottomInstanceId of each child's id, used here as the direct owner; each list
    /// keeps input order.
    /// </summary>
    private readonly Dictionary<ProductInstanceId, List<ConstructionInTree>> _childrenByOwner;

    public InsertionTargetInfo(ConstantList<ConstructionInTree> constructionsRootFirst)
    {
      Guard.ThrowIf.Argument.IsStructNotInitialized(constructionsRootFirst.IsValid, nameof(constructionsRootFirst));
      _constructionsById = new Dictionary<ProductInstanceId, DestinationConstruction>(constructionsRootFirst.Count);
      _childrenByOwner = new Dictionary<ProductInstanceId, List<ConstructionInTree>>();

      // An empty list leaves _rootId at its default and both dictionaries empty, so any later
      // MapInsertionTarget call throws KeyNotFoundException from the dictionary lookup.
      if (constructionsRootFirst.Count == 0)
      {
        return;
      }

      var root = constructionsRootFirst[0];
      _rootId = root.ConstructionId;
      // Index 0 is the root and is not filed under an owner; every later construction is.
      // Numbering runs only after this, because it walks these children lists.
      for (var i = 1; i < constructionsRootFirst.Count; ++i)
      {
        var construction = constructionsRootFirst[i];
        var owner = construction.ConstructionId.GetBottomInstanceId();
        if (!_childrenByOwner.TryGetValue(owner, out var children))
        {
          children = new List<ConstructionInTree>();
          _childrenByOwner.Add(owner, children);
        }

        children.Add(construction);
      }

      NumberDepthFirst(root);
    }

    public IfcModelConstructionInsertionTarget MapInsertionTarget(ConstructionInTree target)
    {
      Guard.ThrowIf.Argument.IsStructNotInitialized(target.ConstructionId.IsValid, nameof(target));
      // Throws KeyNotFoundException for a target that was not numbered, meaning it is missing from
      // the destination list or not reachable from its root.
      var depthFirstOrder = _constructionsById[target.ConstructionId].DepthFirstOrder;
      // The root has no owners or siblings, so both lists stay empty for it.
      var isTargetRoot = target.ConstructionId == _rootId;
      var owners = isTargetRoot
        ? ConstantList<IfcModelConstructionInsertionTargetOwner>.Empty
        : SelectOwnersFromRoot(target.ConstructionId.GetBottomInstanceId());
      var existingSiblings = isTargetRoot
        ? ConstantList<IfcModelConstructionInfo>.Empty
        : SelectSiblings(target.ConstructionId.GetBottomInstanceId(), target.ConstructionId);

      return new IfcModelConstructionInsertionTarget(target.ConstructionId,
        MapConstructionInfo(target), owners, existingSiblings, SelectSubtreePaths(target), depthFirstOrder);
    }

    /// <summary>
    /// Pre-order walk with an explicit stack. Each construction's order is the dictionary count at
    /// the moment it is added, so the root gets 0, and children are pushed in reverse so the first
    /// child is popped first. Example: root R with children A, B, and A with child C, gives R 0, A
    /// 1, C 2, B 3. A repeated id makes Dictionary.Add throw.
    /// </summary>
    private void NumberDepthFirst(ConstructionInTree root)
    {
      var pending = new Stack<ConstructionInTree>();
      pending.Push(root);
      while (pending.Count > 0)
      {
        var construction = pending.Pop();
        _constructionsById.Add(construction.ConstructionId,
          new DestinationConstruction(construction, _constructionsById.Count));
        if (_childrenByOwner.TryGetValue(construction.ConstructionId, out var children))
        {
          for (var i = children.Count - 1; i >= 0; --i)
          {
            pending.Push(children[i]);
          }
        }
      }
    }

    /// <summary>
    /// Starts at the direct owner, climbs by GetBottomInstanceId until it reaches _rootId, then
    /// emits the chain reversed so it begins at the root. Example: a target owned by B, which R
    /// owns, collects [B, R] and returns [R, B]. Each step must land on a numbered construction.
    /// </summary>
    private ConstantList<IfcModelConstructionInsertionTargetOwner> SelectOwnersFromRoot(
      ProductInstanceId directOwnerId)
    {
      var currentId = directOwnerId;
      var targetPathTreeFromRoot = new List<ConstructionInTree>
      {
        _constructionsById[currentId].Construction
      };
      while (currentId != _rootId)
      {
        currentId = currentId.GetBottomInstanceId();
        targetPathTreeFromRoot.Add(_constructionsById[currentId].Construction);
      }

      var result = ConstantList
        .CreateBuilder<IfcModelConstructionInsertionTargetOwner>(targetPathTreeFromRoot.Count);
      for (var i = targetPathTreeFromRoot.Count - 1; i >= 0; --i)
      {
        var construction = targetPathTreeFromRoot[i];
        result.Add(new IfcModelConstructionInsertionTargetOwner(construction.ConstructionId,
          construction.Path.Name, construction.Placement));
      }

      return result.MoveToConstant();
    }

    /// <summary>
    /// A non-root target is always in its owner's children list, so the target is left out and the
    /// capacity is one less than that list's size.
    /// </summary>
    private ConstantList<IfcModelConstructionInfo> SelectSiblings(ProductInstanceId directOwnerId,
      ProductInstanceId targetId)
    {
      var siblingsIncludingTarget = _childrenByOwner[directOwnerId];
      var result = ConstantList.CreateBuilder<IfcModelConstructionInfo>(siblingsIncludingTarget.Count - 1);
      foreach (var construction in siblingsIncludingTarget)
      {
        if (construction.ConstructionId != targetId)
        {
          result.Add(MapConstructionInfo(construction));
        }
      }

      return result.MoveToConstant();
    }

    /// <summary>
    /// Breadth-first walk that starts with the target, so its own path comes first. Example: target
    /// A with children C, D, and C with child E, gives A, C, D, E.
    /// </summary>
    private ConstantList<ConstructionPath>
      SelectSubtreePaths(ConstructionInTree target)
    {
      var result = ConstantList.CreateBuilder<ConstructionPath>(0);
      var subtree = new Queue<ConstructionInTree>();
      subtree.Enqueue(target);
      while (subtree.TryDequeue(out var construction))
      {
        result.Add(construction.Path);
        if (_childrenByOwner.TryGetValue(construction.ConstructionId, out var children))
        {
          foreach (var child in children)
          {
            subtree.Enqueue(child);
          }
        }
      }

      return result.MoveToConstant();
    }

    /// <summary>
    /// Pairs a destination construction with its pre-order position from NumberDepthFirst.
    /// </summary>
    private readonly record struct DestinationConstruction(ConstructionInTree Construction, int DepthFirstOrder);
  }
}

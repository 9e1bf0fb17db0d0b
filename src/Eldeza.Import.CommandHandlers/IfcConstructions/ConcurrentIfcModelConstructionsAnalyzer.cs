using Eldeza.Constructions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.IfcStructureBuilding;
using Eldeza.Import.Constructions;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

using static Eldeza.Constructions.ConstructionNavigation;
using static Eldeza.IfcStructureBuilding.IfcConstructionKinds;

namespace Eldeza.Import.CommandHandlers.IfcConstructions;

/// <summary>
/// A concurrent analyzer of constructions in an IFC model.
/// The instances of this type are thread-safe.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentIfcModelConstructionsAnalyzer : IConcurrentIfcModelConstructionsAnalyzer
{
    /// <inheritdoc/>
    public ImportedConstructionAnalysis Analyze(
        IfcSpatialTree ifcSpatialTree,
        Optional<IReadOnlyProduct> destination,
        Optional<IReadOnlyProduct> previouslyImportedModel,
        IRepositoryReadAccess access)
    {
        ThrowIf.Argument.IsNull(ifcSpatialTree);
        ThrowIf.Argument.IsNull(access);

        // Without a splittable minimal root the analysis is empty: no root number, no existing
        // root, no candidates and no destination constructions.
        if (!IfcConstructionMinimalRootFinder.TryFindMinimalRoot(ifcSpatialTree, out var minimalRoot))
        {
            return new ImportedConstructionAnalysis(Optional<ImportedConstructionTree.NodeNumber>.None,
                Optional<ImportedConstructionRootCandidate>.None,
                ConstantList<ImportedConstructionRootCandidate>.Empty,
                ConstantList<ConstructionInTree>.Empty);
        }

        // A missing destination, or one without a root construction, gives an empty list, so
        // candidates are sought against nothing.
        var destinationConstructions =
            destination.HasValue && TryGetRootConstruction(destination.Value, out var destinationRootConstructionInstance)
                ? SelectConstructionsInTree(destinationRootConstructionInstance)
                : ConstantList<ConstructionInTree>.Empty;

        // An existing root is looked for only when a model was imported before; it is matched
        // against the same destination constructions.
        var existingRoot = previouslyImportedModel.HasValue
            ? FindExistingRoot(minimalRoot, destinationConstructions, previouslyImportedModel.Value)
            : Optional<ImportedConstructionRootCandidate>.None;

        var candidates = ImportedConstructionRootCandidateFinder.FindCandidatesInDestination(
            minimalRoot,
            destinationConstructions,
            access);

        return new ImportedConstructionAnalysis(
            new Optional<ImportedConstructionTree.NodeNumber>(minimalRoot.Number),
            existingRoot,
            candidates,
            destinationConstructions);
    }

    private static Optional<ImportedConstructionRootCandidate> FindExistingRoot(
        ImportedConstructionTree.Node minimalRoot,
        ConstantList<ConstructionInTree> destinationConstructions,
        IReadOnlyProduct previouslyImportedModel)
    {
        // The previous model must have a root construction with a known kind, since the minimal
        // root is raised to that kind.
        if (!TryGetRootConstruction(previouslyImportedModel, out var rootConstruction) ||
            !TryGetConstructionKind(rootConstruction.Product, out var rootKind))
        {
            return Optional<ImportedConstructionRootCandidate>.None;
        }

        // The raised node may be None when no ancestor has the previous root's kind; the candidate
        // creation then decides the result.
        return ImportedConstructionRootCandidateFinder.TryCreateCandidate(
            rootConstruction.Product,
            RaiseToKind(minimalRoot, rootKind),
            destinationConstructions,
            out var existingRoot)
            ? new Optional<ImportedConstructionRootCandidate>(existingRoot)
            : Optional<ImportedConstructionRootCandidate>.None;
    }

    private static Optional<ImportedConstructionTree.Node> RaiseToKind(
        ImportedConstructionTree.Node minimalRoot,
        ConstructionKind kind) =>
        IfcConstructionMinimalRootFinder.TryRaiseToKind(minimalRoot, kind, out var raisedRoot)
            ? new Optional<ImportedConstructionTree.Node>(raisedRoot)
            : Optional<ImportedConstructionTree.Node>.None;
}

/// <summary>
/// A helper searching the root node of a subtree of the IFC construction hierarchy
/// which can be split onto individual models.
/// </summary>
internal static class IfcConstructionMinimalRootFinder
{
    public static bool TryFindMinimalRoot(
        IfcSpatialTree ifcSpatialTree,
        out ImportedConstructionTree.Node minimalRoot)
    {
        ThrowIf.Argument.IsNull(ifcSpatialTree);

        // A tree with no objects in any node has nothing to import, so no root is reported.
        if (!ifcSpatialTree.HasObjectsInNodes)
        {
            minimalRoot = default;
            return false;
        }

        // Skip all the unbranched nodes without own objects from the top of the IFC construction tree.
        var subtreeRootCandidate = CutUnbranchedTopWithoutOwnObjects(ifcSpatialTree);

        // The subtree of the IFC construction tree cannot be split onto individual models if their
        // constructions do not form the site/building/storey order.
        if (!IsNestedInSiteBuildingStoreyOrder(subtreeRootCandidate))
        {
            minimalRoot = default;
            return false;
        }

        minimalRoot = subtreeRootCandidate;
        return true;
    }

    /// <summary>
    /// Tries to find the self or ancestor node of the specified subtree root node having the required
    /// construction kind, provided that its subtree preserves the site/building/storey order.
    /// </summary>
    /// <param name="minimalRoot">
    /// The subtree root node compatible with the IFC construction hierarchy, i.e. with the site/building/storey order.
    /// </param>
    /// <param name="kind">The construction kind of the required subtree root node.</param>
    /// <param name="raisedRoot">The found subtree root node.</param>
    /// <returns><b>true</b> if the raising of the subtree root node was successful, <b>false</b> otherwise.</returns>
    public static bool TryRaiseToKind(
        ImportedConstructionTree.Node minimalRoot,
        ConstructionKind kind,
        out ImportedConstructionTree.Node raisedRoot)
    {
        ThrowIf.Argument.IsStructNotInitialized(minimalRoot.IsValid);

        // Find the required subtree node going from the 'minimalRoot'.
        if (!TryFindSelfOrAncestorOfKind(minimalRoot, kind, out var requiredSubtreeRoot))
        {
            raisedRoot = default;
            return false;
        }

        // Check that the subtree of the required subtree root does not violate
        // the site/building/storey order.
        if (!IsNestedInSiteBuildingStoreyOrder(requiredSubtreeRoot))
        {
            raisedRoot = default;
            return false;
        }

        raisedRoot = requiredSubtreeRoot;
        return true;
    }

    /// <summary>
    /// Descends while the node has no own objects and exactly one child; a childless root, or one
    /// that branches or holds objects, stops the walk.
    /// </summary>
    private static ImportedConstructionTree.Node CutUnbranchedTopWithoutOwnObjects(IfcSpatialTree ifcSpatialTree)
    {
        var root = ifcSpatialTree.ConstructionTree.Root;
        while (!ifcSpatialTree.HasOwnObjects(root) && root.Children.Count == 1)
        {
            root = root.Children[0];
        }

        return root;
    }

    private static bool TryFindSelfOrAncestorOfKind(
        ImportedConstructionTree.Node node,
        ConstructionKind kind,
        out ImportedConstructionTree.Node ancestorOfKind)
    {
        var currentNode = node;
        // The node itself counts, so a node already of the required kind is returned unchanged.
        while (currentNode.Construction.Kind != kind)
        {
            if (!currentNode.TryGetParent(out currentNode))
            {
                ancestorOfKind = default;
                return false;
            }
        }

        ancestorOfKind = currentNode;
        return true;
    }

    /// <summary>
    /// Checks the whole subtree recursively; a leaf, or a root with no children, always passes.
    /// </summary>
    private static bool IsNestedInSiteBuildingStoreyOrder(ImportedConstructionTree.Node subtreeRoot)
    {
        // Check that each child node of the subtree root node is the IFC entity which is nested deeper,
        // e.g. where the 'ParentKind' of the IFC entity is the 'Kind' of the subtree root node.
        foreach (var child in subtreeRoot.Children)
        {
            if (!IsNestedDeeper(child, subtreeRoot))
            {
                return false;
            }

            if (!IsNestedInSiteBuildingStoreyOrder(child))
            {
                return false;
            }
        }

        return true;
    }

    private static bool IsNestedDeeper(
        ImportedConstructionTree.Node child,
        ImportedConstructionTree.Node parent) =>
        IfcConstructionKinds.IsNestedDeeper(ToIfc(child.Construction.Kind), ToIfc(parent.Construction.Kind));
}

/// <summary>
/// A helper creating <see cref="IProduct"/> structures by <see cref="ImportedConstructionTree.Node"/> subtrees.
/// </summary>
internal static class IfcConstructionTreeCreator
{
    /// <summary>
    /// Tries to create a subtree of repository <see cref="IProduct"/>.
    /// </summary>
    /// <param name="access">The repository access.</param>
    /// <param name="root">The root node of the subtree for which the products should be created.</param>
    /// <param name="ifcModelName">The ifc model's name.</param>
    /// <param name="rootProduct">The created root product of the subtree.</param>
    /// <param name="degeneratePlacementNode">The node with a degenerate placement in the specified subtree.</param>
    /// <returns>
    /// <b>true</b> if the product subtree was successfully created; <b>false</b> if the subtree of nodes
    /// contains a node with a degenerate placement.
    /// </returns>
    public static bool TryCreate(
        IRepositoryAccess access,
        ImportedConstructionTree.Node root,
        string ifcModelName,
        [MaybeNullWhen(false)] out IProduct rootProduct,
        out ImportedConstructionTree.Node degeneratePlacementNode)
    {
        ThrowIf.Argument.IsNull(access);
        ThrowIf.Argument.IsStructNotInitialized(root.IsValid);
        ThrowIf.Argument.IsNullOrEmpty(ifcModelName);

        // The subtree lists the root first, which the product creation relies on by taking item
        // zero as the root.
        var subtree = root.SelectSubtree();

        // All placements are checked before any product is created, so a degenerate placement
        // leaves the repository untouched.
        if (TryFindDegeneratePlacement(subtree, out degeneratePlacementNode))
        {
            rootProduct = null;
            return false;
        }

        var productsByNode = CreateProducts(access, subtree, ifcModelName);

        InsertIntoParentProducts(subtree, productsByNode);

        // Every subtree node has a product in the map, so lookup of the root cannot fail.
        rootProduct = productsByNode[root];
        return true;
    }

    private static bool TryFindDegeneratePlacement(
        ConstantList<ImportedConstructionTree.Node> subtree,
        out ImportedConstructionTree.Node degeneratePlacementNode)
    {
        foreach (var node in subtree)
        {
            if (ConstructionPlacements.IsDegeneratePlacement(node.Construction.Placement))
            {
                degeneratePlacementNode = node;
                return true;
            }
        }

        degeneratePlacementNode = default;
        return false;
    }

    private static Dictionary<ImportedConstructionTree.Node, IProduct> CreateProducts(
        IRepositoryAccess access,
        ConstantList<ImportedConstructionTree.Node> subtree,
        string ifcModelName)
    {
        var rootNode = subtree[0];

        var productsByNode = new Dictionary<ImportedConstructionTree.Node, IProduct>(subtree.Count)
        {
            { rootNode, CreateRootProduct(access, rootNode.Construction, ifcModelName) }
        };

        // A single product by the kind of 'Storey' is created on demand
        // and shared by all the storeys of the subtree.
        IProduct? storeyProduct = null;

        foreach (var node in subtree.Skip(1))
        {
            var construction = node.Construction;

            if (IsStorey(construction))
            {
                // A storey must be a leaf, because all storeys share one product and children
                // inserted into it would appear under every storey.
                ThrowIf.Invariant.Failed(node.Children.Count is 0,
                    "The storey of the file has no child constructions");

                // The storey product gets a fixed resource name; each storey's own name goes on
                // its instance instead.
                storeyProduct ??= ConstructionProductFactory.Create(
                    access,
                    ConstructionKind.Storey,
                    Resources.Strings.StoreyProductName,
                    string.Empty);

                productsByNode.Add(node, storeyProduct);
            }
            else
            {
                var product = ConstructionProductFactory.Create(
                    access,
                    construction.Kind,
                    construction.Name,
                    string.Empty);

                productsByNode.Add(node, product);
            }
        }

        return productsByNode;
    }

    private static IProduct CreateRootProduct(
        IRepositoryAccess access,
        ImportedConstruction construction,
        string ifcModelName)
    {
        // An empty root construction name is replaced by the IFC model name.
        var name = string.IsNullOrEmpty(construction.Name) ? ifcModelName : construction.Name;

        return ConstructionProductFactory.Create(access, construction.Kind, name, string.Empty);
    }

    private static void InsertIntoParentProducts(
        ConstantList<ImportedConstructionTree.Node> subtree,
        IReadOnlyDictionary<ImportedConstructionTree.Node, IProduct> productsByNode)
    {
        // The root node is skipped as it has no parent in the subtree.
        foreach (var node in subtree.Skip(1))
        {
            var parent = GetParent(node);
            var parentProductInstance = InsertIntoParentProduct(
                productsByNode[parent],
                parent.Construction,
                productsByNode[node],
                node.Construction);

            // The shared storey product is distinguished by the name and the number of its instances.
            if (IsStorey(node.Construction))
            {
                ConstructionInstanceNaming.SetNameAndNumberIfNotBlank(
                    parentProductInstance,
                    node.Construction.Name,
                    string.Empty);
            }
        }
    }

    private static ImportedConstructionTree.Node GetParent(ImportedConstructionTree.Node node)
    {
        // Every node after the root lies below the root, so a missing parent means the subtree is
        // inconsistent.
        ThrowIf.Invariant.Failed(node.TryGetParent(out var parent),
            "The node of the subtree stands under the root of the subtree");

        return parent;
    }

    private static IProductInstance InsertIntoParentProduct(
        IProduct parentProduct,
        ImportedConstruction parentConstruction,
        IProduct product,
        ImportedConstruction construction)
    {
        // The relative transform maps the child placement into the parent's frame: parent inverse
        // times child placement.
        var transform = parentConstruction.Placement.Inverse() * construction.Placement;

        if (!ConstructionInsertions.TryInsertAsStructureChild(
            parentProduct,
            product,
            transform,
            out var productInstance,
            out var error))
        {
            // A failed structure insertion throws, so products already created for earlier nodes
            // stay in the repository.
            throw new InvalidOperationException(
                $"The product of the node '{construction.Name}' cannot be inserted into " +
                $"the product of its parent: {error}");
        }

        return productInstance;
    }

    private static bool IsStorey(ImportedConstruction construction) =>
        construction.Kind is ConstructionKind.Storey;
}

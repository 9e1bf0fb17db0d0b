/*
 * Provides extension methods that find construction instances inside a product hierarchy and list
 * construction subtrees. A lookup by ProductInstanceId first resolves a top construction among the
 * host product's direct nested instances. It then follows the id's context path one insertion at a
 * time and calls a struct visitor on each construction it passes, so the overloads can collect a
 * placement or a path along the way. Subtree listing works breadth-first over a flat node list in
 * which each entry stores its parent's index; this lets the cycle check walk back to the root and
 * lets visitors receive parent numbers. A host product must not carry the IConstruction family
 * itself; only its nested instances may.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions;

/// <summary>
/// ConstructionNavigation methods.
/// </summary>
public static class ConstructionNavigation
{
    /// <summary>
    /// Parent index stored for root entries in the node list. IsProductOnPathFromRoot stops its
    /// upward walk when it reaches this value.
    /// </summary>
    private const int NoParentNumber = -1;

    /// <summary>
    /// Tries to retrieve the root construction.
    /// </summary>
    /// <param name="product">The product.</param>
    /// <param name="rootConstruction">The root construction.</param>
    /// <returns>True if retrieved successfully, false otherwise.</returns>
    /// <exception cref="ArgumentNullException">product is null.</exception>
    public static bool TryGetRootConstruction(this IReadOnlyProduct product, [MaybeNullWhen(false)] out IReadOnlyProductInstance rootConstruction)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        rootConstruction = null;
        // A product that is itself a construction is never treated as a host, so it has no root
        // construction.
        if (product.ContainsPredefinedFamilies<IConstruction>())
        {
            return false;
        }

        // Only direct nested instances are scanned, and a root is reported only when exactly one
        // of them has a construction product. With two construction instances, the first is stored
        // and the second resets the result and returns false.
        foreach (IReadOnlyProductInstance item in product.NestedInstances)
        {
            if (item.Product.ContainsPredefinedFamilies<IConstruction>())
            {
                if (rootConstruction is not null)
                {
                    rootConstruction = null;
                    return false;
                }

                rootConstruction = item;
            }
        }

        return rootConstruction is not null;
    }

    /// <summary>
    /// Checks if product contains constructions instances.
    /// </summary>
    /// <param name="product">The product.</param>
    /// <returns>True if contains.</returns>
    public static bool ContainsConstructionInstances(this IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        return product.NestedInstances.Any(item => item.Product.ContainsPredefinedFamilies<IConstruction>());
    }

    /// <summary>
    /// Checks if a product is a bindable product.
    /// </summary>
    /// <param name="product">The product.</param>
    /// <returns>True if bindable.</returns>
    /// <exception cref="ArgumentNullException">product is null.</exception>
    public static bool IsBindableProduct(this IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        // The first test checks the product itself and the second checks its direct nested
        // instances. Both must be free of constructions.
        return !product.ContainsPredefinedFamilies<IConstruction>() && !ContainsConstructionInstances(product);
    }

    /// <summary>
    /// Differs from IsBindableProduct only in the second test: the product is a non-construction
    /// host with at least one construction among its direct nested instances.
    /// </summary>
    internal static bool HasConstructionTrees(this IReadOnlyProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        return !product.ContainsPredefinedFamilies<IConstruction>() && ContainsConstructionInstances(product);
    }

    /// <summary>
    /// Tries to get construction by construction id.
    /// </summary>
    /// <param name="hostProduct">The product host construction.</param>
    /// <param name="constructionId">The construction id.</param>
    /// <param name="construction">The construction.</param>
    /// <returns>True if gotten.</returns>
    /// <exception cref="ArgumentNullException">hostProduct is null.</exception>
    public static bool TryGetConstructionInTree(this IReadOnlyProduct hostProduct, ProductInstanceId constructionId, [MaybeNullWhen(false)] out IReadOnlyProductInstance construction)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);
        // The visitor's state is never read afterwards, so this overload yields only the found
        // instance.
        var visitor = default(EmptyDescentVisitor);
        return hostProduct.TryDescendFromRootConstruction(constructionId, ref visitor, out construction);
    }

    /// <summary>
    /// Tries to get a construction by construction id and their placement in host product.
    /// </summary>
    /// <param name="hostProduct">The host product.</param>
    /// <param name="constructionId">The construction id.</param>
    /// <param name="construction">The construction.</param>
    /// <param name="placement">The placement.</param>
    /// <returns>True if gotten successfully.</returns>
    /// <exception cref="ArgumentNullException">hostProduct is null.</exception>
    public static bool TryGetConstructionInTree(this IReadOnlyProduct hostProduct, ProductInstanceId constructionId, [MaybeNullWhen(false)] out IReadOnlyProductInstance construction, out TransformationMatrix placement)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);
        // The visitor starts at identity. Placement is read back after the descent even when it
        // fails, so it reflects whatever constructions were visited before the lookup stopped.
        var visitor = new PlacementDescentVisitor(TransformationMatrix.Identity);
        bool retValue = hostProduct.TryDescendFromRootConstruction(constructionId, ref visitor, out construction);
        placement = visitor.Placement;
        return retValue;
    }

    /// <summary>
    /// Tries to get a construction by construction path and their placement in host product.
    /// </summary>
    /// <param name="hostProduct">The host product.</param>
    /// <param name="constructionId">The construction id.</param>
    /// <param name="construction">The construction.</param>
    /// <param name="placement">The placement.</param>
    /// <param name="path">The path.</param>
    /// <returns>True if gotten successfully.</returns>
    /// <exception cref="ArgumentNullException">hostProduct is null.</exception>
    public static bool TryGetConstructionInTree(this IReadOnlyProduct hostProduct, ProductInstanceId constructionId, [MaybeNullWhen(false)] out IReadOnlyProductInstance construction, out TransformationMatrix placement, [MaybeNullWhen(false)] out ConstructionPath path)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);
        var visitor = new PlacementAndPathDescentVisitor(TransformationMatrix.Identity);
        bool retValue = hostProduct.TryDescendFromRootConstruction(constructionId, ref visitor, out construction);
        placement = visitor.Placement;
        // Path is returned only on success. Placement is still copied on failure.
        path = retValue ? visitor.Path : null;
        return retValue;
    }

    /// <summary>
    /// Tries to get the construction by construction id.
    /// </summary>
    /// <param name="hostProduct">The host product.</param>
    /// <param name="constructionId">The construction id.</param>
    /// <param name="construction">The construction.</param>
    /// <returns>True if the construction is found.</returns>
    /// <remarks>
    /// The construction is searched in the first level of the product.
    /// </remarks>
    public static bool TryFindConstruction(this IReadOnlyProduct hostProduct, ProductInstanceId constructionId, [MaybeNullWhen(false)] out IReadOnlyProductInstance construction)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);

        // The conditions short-circuit, so an invalid id skips the lookup. TryGetNestedInstance
        // can return an instance whose product is not a construction, which is why construction is
        // reset to null below.
        if (!constructionId.IsValid
            || !hostProduct.TryGetNestedInstance(constructionId, out construction)
            || !construction.Product.ContainsPredefinedFamilies<IConstruction>())
        {
            construction = null;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Tries to get the construction in a construction product.
    /// </summary>
    /// <param name="constructionProduct">The construction product.</param>
    /// <param name="constructionId">The construction id.</param>
    /// <param name="construction">The construction.</param>
    /// <param name="placement">The placement.</param>
    /// <returns>True if the construction is found.</returns>
    internal static bool TryGetConstructionInConstructionProduct(this IReadOnlyProduct constructionProduct, ProductInstanceId constructionId, [MaybeNullWhen(false)] out IReadOnlyProductInstance construction, out TransformationMatrix placement)
    {
        Guard.ThrowIf.Argument.IsNull(constructionProduct);

        // Assigned before the early return so the out parameter is defined on every path.
        placement = TransformationMatrix.Identity;
        // Unlike TryGetRootConstructionByConstructionId, this does not reject a product that is
        // itself a construction, so it can search inside a construction product.
        if (!TryGetTopConstruction(constructionProduct, constructionId, out IReadOnlyProductInstance? topConstruction))
        {
            construction = null;
            return false;
        }

        var visitor = new PlacementDescentVisitor(TransformationMatrix.Identity);
        bool retValue = topConstruction.TryDescendToConstruction(constructionId, ref visitor, out construction);
        placement = visitor.Placement;
        return retValue;
    }

    /// <summary>
    /// Selects constructions instances in tree from constructions instances of <paramref name="rootConstruction"/>.
    /// </summary>
    /// <param name="rootConstruction">The root construction.</param>
    /// <returns>Collection of constructions in tree.</returns>
    /// <exception cref="ArgumentNullException">rootConstruction is null.</exception>
    public static ConstantList<ConstructionInTree> SelectConstructionsInTree(this IReadOnlyProductInstance rootConstruction)
    {
        Guard.ThrowIf.Argument.IsNull(rootConstruction);

        // A null path is passed for a stand-alone subtree. Each collected entry is converted with
        // ToConstructionInTree below.
        var visitor = new ConstructionInProductCollector(null);
        rootConstruction.TraverseConstructionSubtree(ref visitor);
        ConstantList<ConstructionInProduct> result = visitor.MoveToConstant();
        // The builder is sized to the collected count, since exactly one entry is added per
        // collected item.
        ConstantList<ConstructionInTree>.Builder builder = ConstantList.CreateBuilder<ConstructionInTree>(result.Count);
        foreach (ConstructionInProduct productConstruction in result)
        {
            builder.Add(productConstruction.ToConstructionInTree());
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Selects constructions instances in tree from constructions instances of
    /// <paramref name="constructionProduct"/> with a specified construction product path.
    /// </summary>
    /// <param name="constructionProduct">The construction product.</param>
    /// <param name="constructionProductPath">The construction product path.</param>
    /// <returns>Collection of constructions in tree.</returns>
    internal static ConstantList<ConstructionInProduct> SelectConstructionsInConstructionProduct(this IReadOnlyProduct constructionProduct, ConstructionPath constructionProductPath)
    {
        Guard.ThrowIf.Argument.IsNull(constructionProduct);
        Guard.ThrowIf.Argument.IsNull(constructionProductPath);

        // The given path is handed to the collector, unlike the null used in
        // SelectConstructionsInTree.
        var visitor = new ConstructionInProductCollector(constructionProductPath);
        constructionProduct.TraverseNestedConstructions(ref visitor);
        return visitor.MoveToConstant();
    }

    internal static bool TryDescendToConstruction<TVisitor>(this IReadOnlyProductInstance rootConstruction, ProductInstanceId constructionId, ref TVisitor visitor, [MaybeNullWhen(false)] out IReadOnlyProductInstance construction)
        where TVisitor : struct, IConstructionDescentVisitor
    {
        Guard.ThrowIf.Argument.IsNull(rootConstruction);

        construction = null;
        // The top instance of the id must match this root's data object; otherwise the id belongs
        // to a different tree.
        if (!constructionId.IsValid || constructionId.GetTopInstanceId().DataObjectId != rootConstruction.Id.DataObjectId)
        {
            return false;
        }

        // The root is visited first, so the visitor sees constructions in order from the root to
        // the target.
        visitor.Visit(rootConstruction);
        // An empty context means the id refers to the root itself.
        if (constructionId.IsContextEmpty)
        {
            construction = rootConstruction;
            return true;
        }
        else
        {
            IReadOnlyProductInstance? currentConstruction = rootConstruction;
            ContextPath path = constructionId.ContextId.RootPathId;
            // The first forward entry is skipped and the descent continues from the root matched
            // above. For a path [A, B, C] and a target D, the code checks B under A, C under B,
            // then D under C, and visits A, B, C and D in that order.
            foreach (RepositoryObjectId insertionId in path.Forward().Skip(1))
            {
                // A miss part way down returns false with construction still null, but the visitor
                // has already seen the ancestors that were reached.
                if (!TryFindNestedConstruction(currentConstruction, insertionId, out currentConstruction))
                {
                    return false;
                }

                visitor.Visit(currentConstruction);
            }

            // The final step uses the id's own DataObjectId rather than a path entry.
            if (!TryFindNestedConstruction(currentConstruction, constructionId.DataObjectId, out currentConstruction))
            {
                return false;
            }

            visitor.Visit(currentConstruction);
            construction = currentConstruction;
            return true;
        }
    }

    internal static void TraverseConstructionSubtree<TVisitor>(this IReadOnlyProductInstance subtreeRoot, ref TVisitor visitor)
        where TVisitor : struct, IConstructionSubtreeVisitor
    {
        Guard.ThrowIf.Argument.IsNull(subtreeRoot);

        var inspector = new ConstructionProductInspector();
        IReadOnlyProduct rootProduct = subtreeRoot.Product;
        // If the root is not a construction product, nothing is visited, not even VisitRoot.
        if (!inspector.IsConstructionProduct(rootProduct))
        {
            return;
        }

        // The root takes index 0 and has no parent. Its children later record 0 as their parent
        // number.
        var nodes = new List<(IReadOnlyProductInstance Occurrence, ProductId Product, int ParentNumber)>
        {
            (subtreeRoot, rootProduct.Id, NoParentNumber),
        };

        visitor.VisitRoot(subtreeRoot);
        // A lone subtree has no product above its root, so nothing beyond the per-path cycle check
        // is excluded.
        VisitDescendants(nodes, inspector, Optional<ProductId>.None, ref visitor);
    }

    private static void TraverseNestedConstructions<TVisitor>(this IReadOnlyProduct constructionProduct, ref TVisitor visitor)
        where TVisitor : struct, IConstructionSubtreeVisitor
    {
        var inspector = new ConstructionProductInspector();
        var nodes = new List<(IReadOnlyProductInstance Occurrence, ProductId Product, int ParentNumber)>();
        foreach (IReadOnlyProductInstance nestedInstance in constructionProduct.NestedInstances)
        {
            IReadOnlyProduct nestedProduct = nestedInstance.Product;
            // Nested instances that are not constructions, or that reuse the outer product itself,
            // are skipped. Each remaining instance becomes a separate root with no parent.
            if (!inspector.IsConstructionProduct(nestedProduct) || nestedProduct.Id == constructionProduct.Id)
            {
                continue;
            }

            nodes.Add((nestedInstance, nestedProduct.Id, NoParentNumber));
            visitor.VisitRoot(nestedInstance);
        }

        // The outer product's id is excluded at every depth, so no descendant can refer back to
        // it.
        VisitDescendants(nodes, inspector, new Optional<ProductId>(constructionProduct.Id), ref visitor);
    }

    private static void VisitDescendants<TVisitor>(List<(IReadOnlyProductInstance Occurrence, ProductId Product, int ParentNumber)> nodes, ConstructionProductInspector inspector, Optional<ProductId> productAboveRoots, ref TVisitor visitor)
        where TVisitor : struct, IConstructionSubtreeVisitor
    {
        // nodes.Count is read again on each pass, so children appended during the loop are
        // processed later. This gives breadth-first order, and parentNumber doubles as the list
        // index of the node being expanded.
        for (int parentNumber = 0; parentNumber < nodes.Count; parentNumber++)
        {
            foreach (IReadOnlyProductInstance nestedInstance in nodes[parentNumber].Occurrence.NestedInstances)
            {
                IReadOnlyProduct nestedProduct = nestedInstance.Product;
                if (!inspector.IsConstructionProduct(nestedProduct))
                {
                    continue;
                }

                // This cycle guard skips a product already on the chain from this node up to its
                // root. For example, if root P0 nests P1 and P1 nests P0, P0 is skipped when P1 at
                // index 1 is expanded. The same product may still appear in sibling branches.
                if (IsProductOnPathFromRoot(nodes, parentNumber, nestedProduct.Id))
                {
                    continue;
                }

                if (productAboveRoots.HasValue && productAboveRoots.Value == nestedProduct.Id)
                {
                    continue;
                }

                nodes.Add((nestedInstance, nestedProduct.Id, parentNumber));
                // After the Add, the child's own index is nodes.Count - 1. The visitor receives
                // the parent's index.
                visitor.VisitChild(nestedInstance, parentNumber);
            }
        }
    }

    private static bool TryDescendFromRootConstruction<TVisitor>(this IReadOnlyProduct hostProduct, ProductInstanceId constructionId, ref TVisitor visitor, [MaybeNullWhen(false)] out IReadOnlyProductInstance construction)
        where TVisitor : struct, IConstructionDescentVisitor
    {
        construction = null;
        if (!hostProduct.TryGetRootConstructionByConstructionId(constructionId, out IReadOnlyProductInstance? rootConstruction))
        {
            return false;
        }

        return rootConstruction.TryDescendToConstruction(constructionId, ref visitor, out construction);
    }

    private static bool TryGetRootConstructionByConstructionId(this IReadOnlyProduct hostProduct, ProductInstanceId constructionId, [MaybeNullWhen(false)] out IReadOnlyProductInstance rootConstruction)
    {
        // A host that is itself a construction is rejected before any lookup.
        if (hostProduct.ContainsPredefinedFamilies<IConstruction>())
        {
            rootConstruction = null;
            return false;
        }
        else
        {
            return hostProduct.TryGetTopConstruction(constructionId, out rootConstruction);
        }
    }

    private static bool TryGetTopConstruction(this IReadOnlyProduct product, ProductInstanceId constructionId, [MaybeNullWhen(false)] out IReadOnlyProductInstance topConstruction)
    {
        topConstruction = null;
        if (!constructionId.IsValid)
        {
            return false;
        }

        // The top construction is looked up only among direct nested instances, by the data object
        // id of the id's top instance.
        if (!product.TryGetDirectNestedInstance(constructionId.GetTopInstanceId().DataObjectId, out IReadOnlyProductInstance? instance))
        {
            return false;
        }

        if (!instance.Product.ContainsPredefinedFamilies<IConstruction>())
        {
            return false;
        }

        topConstruction = instance;
        return true;
    }

    private static bool IsProductOnPathFromRoot(List<(IReadOnlyProductInstance Occurrence, ProductId Product, int ParentNumber)> nodes, int nodeNumber, ProductId product)
    {
        int current = nodeNumber;
        // The walk starts at the node itself, so a match on the current node also counts, and it
        // follows parent indices until it reaches a root.
        while (current != NoParentNumber)
        {
            (_, ProductId currentProduct, int parent) = nodes[current];
            if (currentProduct.Equals(product))
            {
                return true;
            }

            current = parent;
        }

        return false;
    }

    private static bool TryFindNestedConstruction(this IReadOnlyProductInstance parent, RepositoryObjectId insertionId, [MaybeNullWhen(false)] out IReadOnlyProductInstance construction)
    {
        // Only a direct nested instance whose product carries the IConstruction family counts. Any
        // other match is reported as not found.
        if (parent.TryGetDirectNestedInstance(insertionId, out IReadOnlyProductInstance? result)
            && result.Product.ContainsPredefinedFamilies<IConstruction>())
        {
            construction = result;
            return true;
        }

        construction = null;
        return false;
    }
}

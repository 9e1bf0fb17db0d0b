/*
 * Answers questions about a product's construction structure: whether its direct nested instances
 * hold more than one top-level construction, and what construction tree hangs below its root
 * construction. The tree is built by running a TreeBuildingSubtreeVisitor through
 * ConstructionNavigation's subtree traversal and then taking the finished tree from the visitor.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions;

public static class ConstructionTreeExtensions
{
    public static bool HasSeveralRootConstructions(this IReadOnlyProduct product)
    {
        ThrowIf.Argument.IsNull(product);

        // A product that is itself a construction reports false without looking at its nested
        // instances.
        if (product.ContainsPredefinedFamilies<IConstruction>())
            return false;

        bool hasRootConstruction = false;
        // Only direct nested instances are checked, and the method returns as soon as a second one
        // is found. Example: nested wall, building, site; building sets the flag and site returns
        // true.
        foreach (IReadOnlyProductInstance instance in product.NestedInstances)
        {
            IReadOnlyProduct nestedProduct = instance.Product;
            if (nestedProduct.ContainsPredefinedFamilies<IConstruction>())
            {
                if (hasRootConstruction)
                    return true;
                hasRootConstruction = true;
            }
        }

        return false;
    }

    public static bool TryGetConstructionTree(this IReadOnlyProduct product, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out ConstructionTree tree)
    {
        ThrowIf.Argument.IsNull(product);

        tree = null;
        // With no root construction the method returns false and leaves tree null.
        if (!ConstructionNavigation.TryGetRootConstruction(product, out IReadOnlyProductInstance? rootInstance))
            return false;

        TreeBuildingSubtreeVisitor visitor = new();
        ConstructionNavigation.TraverseConstructionSubtree(rootInstance, ref visitor);
        tree = visitor.MoveToTree();
        return true;
    }
}

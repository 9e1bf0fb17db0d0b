using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.Constructions.Resources;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions;

/// <summary>
/// Safe insertions of construction products with placement validation.
/// </summary>
[RequiresDependencyInversion]
public static class ConstructionInsertions
{
    /// <summary>
    /// Attempts to insert <paramref name="childConstruction"/> into <paramref name="parentConstruction"/> as a structure child at the specified <paramref name="placement"/>.
    /// </summary>
    /// <param name="parentConstruction">
    /// Target construction. Must implement <see cref="IConstruction"/>.
    /// </param>
    /// <param name="childConstruction">
    /// Product to insert. Must implement <see cref="IConstruction"/>, contain <see cref="ISpaceGraphicModel"/> for placement validation,
    /// and must not create a cyclic dependence with the parent.
    /// </param>
    /// <param name="placement">
    /// Origin placement of the inserted child <see cref="ISpaceGraphicModel"/>.
    /// </param>
    /// <param name="instance">Created <see cref="IProductInstance"/> for the inserted construction; <see langword="null"/> when <c>false</c>.</param>
    /// <param name="errorDescription">Error description when <c>false</c>; otherwise <c>null</c>.</param>
    /// <returns>
    /// <c>true</c> if the insertion succeeded; otherwise <c>false</c>.
    /// </returns>
    public static bool TryInsertAsStructureChild(
        IProduct parentConstruction,
        IProduct childConstruction,
        TransformationMatrix placement,
        [MaybeNullWhen(false)] out IProductInstance instance,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(parentConstruction);
        Guard.ThrowIf.Argument.IsNull(childConstruction);
        Guard.ThrowIf.Argument.IsNull(placement);

        instance = null;
        // Only the parent is checked for being a construction here; the child is checked next by
        // CanBeInsertedConstruction, which fills errorDescription itself, so its branch body is
        // empty.
        if (!ConstructionProducts.IsConstruction(parentConstruction.AsReadOnly()))
        {
            errorDescription = Strings.HostProductIsNotConstruction;
        }
        else if (!CanBeInsertedConstruction(childConstruction.AsReadOnly(), out errorDescription))
        {
        }
        else if (InsertionCycleDetection.WouldCreateCycle(childConstruction, parentConstruction))
        {
            errorDescription = Strings.CyclicDependenceDetected;
        }
        else
        {
            // Reached only when every check passed, so the instance is created with nothing in the
            // model left changed by a failed check.
            instance = InsertWithPlacement(parentConstruction, childConstruction, placement);
            errorDescription = null;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Attempts to insert <paramref name="constructionToInsert"/> into <paramref name="destinationProduct"/> as a root construction at the specified <paramref name="placement"/>.
    /// </summary>
    /// <param name="destinationProduct">
    /// Product that will host the construction root instance. Must not be a construction itself (>use <see cref="TryInsertAsStructureChild"/> instead),
    /// must contain client domain model component tree (no <see cref="INonModelProduct"/>), and contain no constructions.
    /// </param>
    /// <param name="constructionToInsert">
    /// Product to insert. Must implement <see cref="IConstruction"/> and contain <see cref="ISpaceGraphicModel"/> for placement validation.
    /// </param>
    /// <param name="placement">
    /// Origin placement of the inserted root <see cref="ISpaceGraphicModel"/>.
    /// </param>
    /// <param name="instance">Created <see cref="IProductInstance"/> for the inserted construction; <see langword="null"/> when <c>false</c>.</param>
    /// <param name="errorDescription">Error description when <c>false</c>; otherwise <c>null</c>.</param>
    /// <returns>
    /// <c>true</c> if the insertion succeeded; otherwise <c>false</c>.
    /// </returns>
    public static bool TryInsertAsRootConstruction(
        IProduct destinationProduct,
        IProduct constructionToInsert,
        TransformationMatrix placement,
        [MaybeNullWhen(false)] out IProductInstance instance,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(destinationProduct);
        Guard.ThrowIf.Argument.IsNull(constructionToInsert);
        Guard.ThrowIf.Argument.IsNull(placement);

        instance = null;

        // The empty branches are deliberate: each check writes errorDescription, and the first
        // failing one ends the chain with its message. The construction itself is checked before
        // the destination, so its error is reported first when both fail.
        if (!CanBeInsertedConstruction(constructionToInsert.AsReadOnly(), out errorDescription))
        {
        }
        else if (!CanAddRootConstruction(destinationProduct.AsReadOnly(), out errorDescription))
        {
        }
        else
        {
            instance = InsertWithPlacement(destinationProduct, constructionToInsert, placement);
            errorDescription = null;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks whether <paramref name="constructionToInsert"/> can be inserted into <paramref name="destinationProduct"/>
    /// as either a structure child or a root construction.
    /// </summary>
    /// <param name="destinationProduct">
    /// Product that will host the construction. When it is a construction, the insertion is checked as a structure child;
    /// otherwise it is checked as a root construction of <paramref name="destinationProduct"/>.
    /// </param>
    /// <param name="constructionToInsert">Product to be inserted.</param>
    /// <param name="errorDescription">Error description when <c>false</c>; otherwise <c>null</c>.</param>
    /// <returns>
    /// <c>true</c> if the insertion would succeed; otherwise <c>false</c>.
    /// </returns>
    public static bool CanAddConstruction(
        IReadOnlyProduct destinationProduct,
        IReadOnlyProduct constructionToInsert,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(destinationProduct);
        Guard.ThrowIf.Argument.IsNull(constructionToInsert);

        // The destination is checked before the construction. When both fail, the destination
        // error is the one reported.
        if (!CanDestinationAcceptConstruction(destinationProduct, out errorDescription))
        {
            return false;
        }

        return CanBeInsertedConstruction(constructionToInsert, out errorDescription);
    }

    /// <summary>
    /// Checks whether <paramref name="destinationProduct"/> may host a root construction instance.
    /// </summary>
    public static bool CanAddRootConstruction(
        IReadOnlyProduct destinationProduct,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(destinationProduct);

        // A construction destination has to go through TryInsertAsStructureChild; a construction
        // never hosts a root construction.
        if (ConstructionProducts.IsConstruction(destinationProduct))
        {
            // n-tree is not allowed (yet?), only "tree-in-forest" is permitted
            errorDescription = Strings.RootConstructionCannotBeAddedToConstruction;
            return false;
        }

        // Only model products can be hosts for constructions (no arbitrary nesting of construction tree in components)
        if (destinationProduct.ContainsPredefinedFamilies<INonModelProduct>())
        {
            errorDescription = Strings.ConstructionsAllowedOnlyInModelProducts;
            return false;
        }

        // Construction tree inside of Component tree is planned, but must be constrained, e.g. should be forbidden to "unwrap" building into rooms through Component tree.
        // Construction tree cannot be fast identified inside of Component tree, so current more restricted limitation
        if (ConstructionNavigation.ContainsConstructionInstances(destinationProduct))
        {
            errorDescription = Strings.RootConstructionCannotBeAddedToProductWithTree;
            return false;
        }

        errorDescription = null;
        return true;
    }

    /// <summary>
    /// Checks whether <paramref name="constructionToInsert"/> satisfies the intrinsic construction requirements
    /// (it must be a construction and carry a placement model) regardless of the destination.
    /// </summary>
    public static bool CanBeInsertedConstruction(
        IReadOnlyProduct constructionToInsert,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        Guard.ThrowIf.Argument.IsNull(constructionToInsert);

        if (!ConstructionProducts.IsConstruction(constructionToInsert))
        {
            errorDescription = Strings.InsertedProductIsNotConstruction;
            return false;
        }

        // Transformation is defined as a ISpaceGraphicModel for parent root transformation definition purposes
        // Even if the construction has no geometry - its inner geometry could be non-empty and ISpaceGraphicModel should be defined
        if (!constructionToInsert.ContainsPredefinedFamilies<ISpaceGraphicModel>())
        {
            errorDescription = Strings.InsertedProductHasNoPlacementModel;
            return false;
        }

        errorDescription = null;
        return true;
    }

    // A construction accepts another construction as a structure child; any other product is a root-construction host.
    private static bool CanDestinationAcceptConstruction(
        IReadOnlyProduct destinationProduct,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        // This check only decides which rule applies. A construction destination is accepted
        // without a cycle check, so CanAddConstruction can return true where
        // TryInsertAsStructureChild would still fail on a cycle.
        if (ConstructionProducts.IsConstruction(destinationProduct))
        {
            errorDescription = null;
            return true;
        }

        return CanAddRootConstruction(destinationProduct, out errorDescription);
    }

    /// <summary>
    /// Inserts <paramref name="productToInsert"/> into <paramref name="destinationProduct"/> as a new product instance
    /// and sets its <see cref="ISpaceGraphicModel"/> placement to <paramref name="placement"/>.
    /// </summary>
    private static IProductInstance InsertWithPlacement(
        IProduct destinationProduct,
        IProduct productToInsert,
        TransformationMatrix placement)
    {
        // The instance has to exist before its placement can be set. The ISpaceGraphicModel family
        // is taken from the new instance, not from the product, so only this instance's placement
        // changes.
        IProductInstance newInstance = destinationProduct.NewProductInstance(productToInsert);

        var modelFamily = newInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
        modelFamily
            .EditableFacade()
            .SetProperty(m => m.Transformation, placement);

        return newInstance;
    }
}

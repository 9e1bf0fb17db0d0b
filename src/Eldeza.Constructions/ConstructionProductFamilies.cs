/*
 * Resolves the predefined family that marks a product or a family composition as a construction.
 * The product overload asks ConstructionKinds for the kind, fetches the typed family for that kind
 * and wraps it as a read-only IConstruction family. The composition overload scans the families in
 * order and returns the first one whose description is a construction family.
 * ConstructionProductInspector caches, per product id, whether a product carries any IConstruction
 * family.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.Constructions;

public static class ConstructionProductFamilies
{
    public static ReadOnlyProductPredefinedFamily<IConstruction> GetConstructionFamily(this IReadOnlyProduct constructionProduct)
    {
        ThrowIf.Argument.IsNull(constructionProduct);

        // The kind alone decides which typed family is requested, and any kind outside the five
        // listed cases raises InvalidEnumArgumentException.
        ConstructionKind kind = ConstructionKinds.GetKind(constructionProduct);
        var family = kind switch
        {
            ConstructionKind.NewLevel => constructionProduct.GetPredefinedFamilyOrThrow<INewLevel>().AsRepositoryObject(),
            ConstructionKind.NewBuilding => constructionProduct.GetPredefinedFamilyOrThrow<INewBuilding>().AsRepositoryObject(),
            ConstructionKind.CustomConstruction => constructionProduct.GetPredefinedFamilyOrThrow<ICustomConstruction>().AsRepositoryObject(),
            ConstructionKind.NewSite => constructionProduct.GetPredefinedFamilyOrThrow<INewSite>().AsRepositoryObject(),
            ConstructionKind.NewBuildingSection => constructionProduct.GetPredefinedFamilyOrThrow<INewBuildingSection>().AsRepositoryObject(),
            _ => throw new InvalidEnumArgumentException(nameof(kind), (int)kind, typeof(ConstructionKind))
        };

        return new ReadOnlyProductPredefinedFamily<IConstruction>(family);
    }

    [MustMoveToConstructions("NtsParts")]
    internal static IReadOnlyFamily GetConstructionFamily(this IReadOnlyFamilyComposition families)
    {
        ThrowIf.Argument.IsNull(families);

        // The first match in enumeration order wins, and when nothing matches the method throws
        // InvalidOperationException rather than returning null.
        foreach (IReadOnlyFamily family in families.Families)
        {
            if (family.FamilyDescription.IsConstructionFamily())
                return family;
        }

        throw new InvalidOperationException("A construction has a construction family");
    }
}

internal sealed class ConstructionProductInspector
{
    /// <summary>
    /// The cache is keyed by product id and only ever added to, so a product's answer stays fixed
    /// for the inspector's lifetime even if the product later changes.
    /// </summary>
    private readonly Dictionary<Eldeza.ModelsRepository.DataProvider.ProductId, bool> _isConstructionByProduct = new();

    internal bool IsConstructionProduct(IReadOnlyProduct product)
    {
        ThrowIf.Argument.IsNull(product);
        // On a miss the check runs once and its result, true or false, is stored, so later calls
        // for the same id skip the family lookup.
        if (!_isConstructionByProduct.TryGetValue(product.Id, out bool isConstruction))
        {
            isConstruction = product.ContainsPredefinedFamilies<IConstruction>();
            _isConstructionByProduct.Add(product.Id, isConstruction);
        }

        return isConstruction;
    }
}

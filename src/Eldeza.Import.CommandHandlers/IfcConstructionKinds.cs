using Eldeza.Constructions;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Import.CommandHandlers;

/// <summary>
/// The IFC spatial element a construction of the exported product's tree is written as.
/// </summary>
internal static class IfcConstructionKinds
{
    /// <summary>
    /// The construction's kind, by the construction family its product holds; a construction the host's tree does not
    /// hold, or with none of the kinds' families, is a custom one.
    /// </summary>
    public static ConstructionKind Of(IReadOnlyProduct hostProduct, ConstructionInTree construction)
    {
        Guard.ThrowIf.Argument.IsNull(hostProduct);

        if (!hostProduct.TryGetConstructionInTree(construction.ConstructionId, out var instance))
        {
            return ConstructionKind.Custom;
        }

        var product = instance.Product;
        if (product.ContainsPredefinedFamilies<INewLevel>())
        {
            return ConstructionKind.Level;
        }

        if (product.ContainsPredefinedFamilies<INewBuildingSection>())
        {
            return ConstructionKind.BuildingSection;
        }

        return product.ContainsPredefinedFamilies<INewBuilding>() ? ConstructionKind.Building : ConstructionKind.Custom;
    }

    /// <summary>
    /// A level is a storey, a building or its section a building, a custom construction the site.
    /// </summary>
    public static IfcSpatialKind ToIfc(ConstructionKind kind) => kind switch
    {
        ConstructionKind.Level => IfcSpatialKind.Storey,
        ConstructionKind.Building or ConstructionKind.BuildingSection => IfcSpatialKind.Building,
        _ => IfcSpatialKind.Site,
    };

    /// <summary>
    /// Whether an element of <paramref name="kind"/> may stand inside one of <paramref name="parentKind"/> (site, building,
    /// storey, in that order).
    /// </summary>
    public static bool IsNestedDeeper(IfcSpatialKind kind, IfcSpatialKind parentKind) => kind > parentKind;
}

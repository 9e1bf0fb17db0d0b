/*
 * Declares the product description used for categorization, an interface marked with the
 * ProductDescription attribute. It has two lists of Presence entries, a long run of single
 * Presence members that may each be null, and five plain facades that may also be null. Every
 * member type is written fully qualified.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Generated description of a product for categorization. It holds the ids of its dependency
/// families and the facades of its additional families, and it is immutable once constructed.
/// </summary>
[ProductDescription]
public interface IProductDescriptionForCategorization : IProductDescription
{
    /// <summary>
    /// A list, unlike most members below, so a product may carry any number of template product
    /// entries, including none.
    /// </summary>
    IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ITemplateProduct>> TemplateProductPresence { get; }

    /// <summary>
    /// A plain facade rather than a Presence, and nullable.
    /// </summary>
    Eldeza.ModelsRepository.BasicData.IProductCategorization? Categorization { get; }

    /// <summary>
    /// Also a list, so several static graphics can be attached at once.
    /// </summary>
    IReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IStaticGraphicBase>> StaticGraphicBasePresence { get; }

    /// <summary>
    /// From here on each single Presence member is nullable, so code reading one must check it for
    /// null first.
    /// </summary>
    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IParametricGraphic>? ParametricGraphicPresence { get; }

    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Building.IBuilding>? BuildingPresence { get; }

    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Levels.ILevel>? LevelPresence { get; }

    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IRoom>? RoomPresence { get; }

    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISystem>? SystemPresence { get; }

    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISpaceConnectionPoint>? ConnectionPointPresence { get; }

    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IPrototype>? PrototypePresence { get; }

    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IAxis>? AxisPresence { get; }

    /// <summary>
    /// Nullable here, while IInstanceDescriptionForGraphicsDrawing declares the same Presence of
    /// ISpaceGraphicModel as non-nullable.
    /// </summary>
    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.ISpaceGraphicModel>? SpaceGraphicModelPresence { get; }

    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IRepeatAlongAxisParameters>? RepeatAlongAxisParametersPresence { get; }

    /// <summary>
    /// This and the next three members are plain facades that may be null, not Presence-wrapped.
    /// </summary>
    Eldeza.ModelsRepository.BasicData.Specification.IProductManufacturer? ProductManufacturer { get; }

    Eldeza.ModelsRepository.BasicData.Specification.ISpecificationCatalog? SpecificationCatalog { get; }

    Eldeza.ModelsRepository.BasicData.Specification.IProductInformation? ProductInformation { get; }

    Eldeza.ModelsRepository.BasicData.IClassification? Classification { get; }

    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IHiddenProduct>? HiddenProductPresence { get; }

    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Constructions.IConstruction>? ConstructionPresence { get; }

    /// <summary>
    /// Same nullable Presence shape as DocumentationSetPresence in
    /// IProductWithDrawableFamiliesDescription.
    /// </summary>
    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationSet>? DocumentationSetPresence { get; }

    /// <summary>
    /// Same nullable shape as in
    /// INamedIfcModelAggregatingProductInstanceWithSpaceGraphicFamiliesDescription.
    /// </summary>
    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.Documentation.IDocumentationProject>? DocumentationProjectPresence { get; }

    Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<Eldeza.ModelsRepository.BasicData.IIfcModelAggregatingProduct>? IfcModelAggregatingProductPresence { get; }
}

/*
 * Describes a product by a construction Absence and its name; unlike
 * IAvailableNonConstructionProductDescription it adds the product name and declares no deprecation
 * absence.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// Продукт без конструкции, с его наименованием.
/// </summary>
[ProductDescription]
public interface INonConstructionProductDescription : IProductDescription
{
    Absence<IConstruction> ConstructionAbsence { get; }

    IProductName ProductName { get; }
}

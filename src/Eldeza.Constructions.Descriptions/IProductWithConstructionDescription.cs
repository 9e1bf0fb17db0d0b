/*
 * Describes a product by one construction Presence, the counterpart of the Absence<IConstruction>
 * member that the non-construction descriptions declare.
 */
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Constructions.Descriptions;

/// <summary>
/// Продукт, у которого есть конструкция.
/// </summary>
[ProductDescription]
public interface IProductWithConstructionDescription : IProductDescription
{
    Presence<IConstruction> ConstructionPresence { get; }
}

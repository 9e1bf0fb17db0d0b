/*
 * Declares a product description whose single member is a parametric graphic, held directly.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithParametricGraphicDescription : IProductDescription
{
    IParametricGraphic ParametricGraphic { get; }
}

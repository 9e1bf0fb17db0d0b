/*
 * Declares a product-instance description whose single member is a Presence-wrapped parametric
 * graphic, unlike the product-level variant, which holds it directly.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IProductInstanceWithParametricGraphicDescription : IProductInstanceDescription
{
    Presence<IParametricGraphic> ParametricGraphic { get; }
}

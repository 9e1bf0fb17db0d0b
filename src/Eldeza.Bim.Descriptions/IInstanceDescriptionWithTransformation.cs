/*
 * Declares a product-instance description whose single member is a space graphic model, held
 * directly without a Presence wrapper.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceDescriptionWithTransformation : IProductInstanceDescription
{
    ISpaceGraphicModel SpaceGraphicModel { get; }
}

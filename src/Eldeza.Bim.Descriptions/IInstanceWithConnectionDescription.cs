/*
 * Declares a product-instance description that pairs a space graphic model, exposed under the name
 * TransformationMatrix, with a space connection point.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceWithConnectionDescription : IProductInstanceDescription
{
    ISpaceGraphicModel TransformationMatrix { get; }

    ISpaceConnectionPoint ConnectionPoint { get; }
}

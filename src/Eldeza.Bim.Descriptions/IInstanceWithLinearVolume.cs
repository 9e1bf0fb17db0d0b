/*
 * Declares a product-instance description that pairs a linear volume with a global transformation
 * matrix, both held directly.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceWithLinearVolume : IProductInstanceDescription
{
    ILinearVolume LinearVolume { get; }

    IGlobalTransformationMatrix GlobalTransformation { get; }
}

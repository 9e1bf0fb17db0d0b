/*
 * Declares a product-instance description whose single member is a linear volume, held directly.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface ILinearVolumeInstanceDescription : IProductInstanceDescription
{
    ILinearVolume LinearVolume { get; }
}

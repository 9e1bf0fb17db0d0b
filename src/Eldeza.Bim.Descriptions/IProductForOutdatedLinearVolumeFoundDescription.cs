/*
 * Declares a product description that pairs a linear volume with a product name, both held
 * directly.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductForOutdatedLinearVolumeFoundDescription : IProductDescription
{
    ILinearVolume LinearVolume { get; }

    IProductName Name { get; }
}

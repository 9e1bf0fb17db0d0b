/*
 * Declares a product description whose single member is the product name, held directly.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface INamedProductDescription : IProductDescription
{
    IProductName Name { get; }
}

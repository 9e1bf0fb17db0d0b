/*
 * Declares a product description that pairs a Presence-wrapped DWG view template with a directly
 * held product name.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithDwgViewTemplateDescription : IProductDescription
{
    Presence<IDwgViewTemplate> DwgViewTemplate { get; }

    IProductName Name { get; }
}

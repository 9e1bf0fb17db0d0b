/*
 * Declares a product description whose single member is a Presence-wrapped DWG view template, the
 * same shape as the presence-named variant.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithDwgViewTemplateOptionDescription : IProductDescription
{
    Presence<IDwgViewTemplate> DwgViewTemplatePresence { get; }
}

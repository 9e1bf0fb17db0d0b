/*
 * Declares a product description whose single member is a Presence-wrapped DWG view template,
 * matching the option-named variant member for member.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithDwgViewTemplatePresenceDescription : IProductDescription
{
    Presence<IDwgViewTemplate> DwgViewTemplatePresence { get; }
}

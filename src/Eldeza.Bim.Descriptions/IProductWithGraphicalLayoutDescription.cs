/*
 * Declares a product description whose single member is a Presence-wrapped DWG view template
 * graphical layout.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithGraphicalLayoutDescription : IProductDescription
{
    Presence<IDwgViewTemplateGraphicalLayout> GraphicalLayoutPresence { get; }
}

/*
 * Declares a product instance description interface. It adds a DWG view template graphical layout
 * and a product name, both read-only, to IProductInstanceDescription.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    [ProductInstanceDescription]
    public interface IDwgViewGraphicalLayoutProductInstanceDescription : IProductInstanceDescription
    {
        IDwgViewTemplateGraphicalLayout GraphicalLayout { get; }
        IProductName                    Name            { get; }
    }
}

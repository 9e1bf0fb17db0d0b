/*
 * Instance shape of a specification element's content: its catalog and project, not nullable here,
 * plus a manufacturer and product information that may each be null.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface ISpecificationElementContentInstanceDescription : IProductInstanceDescription
{
    IProductManufacturer? ProductManufacturer { get; }

    ISpecificationCatalog SpecificationCatalog { get; }

    ISpecificationProject SpecificationProject { get; }

    IProductInformation? ProductInformation { get; }
}

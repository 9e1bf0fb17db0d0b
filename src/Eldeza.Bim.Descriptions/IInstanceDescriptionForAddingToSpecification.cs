/*
 * Declares a product-instance description, marked with the ProductInstanceDescription attribute,
 * that pairs a Presence-wrapped specification catalog with a directly held specification project.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData.Specification;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface IInstanceDescriptionForAddingToSpecification : IProductInstanceDescription
{
    Presence<ISpecificationCatalog> SpecificationCatalog { get; }

    ISpecificationProject SpecificationProject { get; }
}

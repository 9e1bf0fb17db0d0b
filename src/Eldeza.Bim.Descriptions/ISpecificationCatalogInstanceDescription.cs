/*
 * Product instance shape that carries the presence of the specification catalog family and nothing
 * else.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ProductInstanceDescription]
public interface ISpecificationCatalogInstanceDescription : IProductInstanceDescription
{
    Presence<ISpecificationCatalog> SpecificationCatalog { get; }
}

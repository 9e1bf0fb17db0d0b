/*
 * View shape of a specification view's ordering: the specification order, the specification type
 * and the order of equipment types, none of them nullable.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ViewDescription]
public interface IViewWithSpecificationOrderDescription : IViewDescription
{
    ISpecificationOrder SpecificationOrder { get; }

    ISpecificationType SpecificationType { get; }

    ISpecificationEquipmentTypesOrder EquipmentTypesOrder { get; }
}

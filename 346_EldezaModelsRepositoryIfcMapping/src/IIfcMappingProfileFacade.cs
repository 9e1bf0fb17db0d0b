using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of a product's IFC mapping profile: one per profile product.
/// </summary>
public interface IIfcMappingProfileFacade : ISingleFamilyFacade;

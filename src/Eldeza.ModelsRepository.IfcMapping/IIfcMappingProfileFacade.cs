using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of a product's IFC mapping profile: one per profile product.
/// </summary>
[PredefinedFamily("{18257080-7C76-4C92-ACF1-4F9BDF21C415}", "IfcMappingProfile")]
public interface IIfcMappingProfileFacade : ISingleFamilyFacade;

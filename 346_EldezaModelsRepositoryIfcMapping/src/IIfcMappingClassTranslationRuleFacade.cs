using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of an IFC mapping profile's rule that translates a class; a profile holds many.
/// </summary>
public interface IIfcMappingClassTranslationRuleFacade : IPredefinedFamilyFacade, IMultipleFamilyFacade;

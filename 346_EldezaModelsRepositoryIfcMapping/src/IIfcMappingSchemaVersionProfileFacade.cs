using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of the part of an IFC mapping profile that serves one IFC schema version; a profile holds one per version.
/// </summary>
public interface IIfcMappingSchemaVersionProfileFacade : IPredefinedFamilyFacade, IMultipleFamilyFacade;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of the part of an IFC mapping profile that serves one IFC schema version; a profile holds one per version.
/// </summary>
[PredefinedFamily("{3C4714A9-F3AA-420A-BC2F-652E500F9195}", "IfcMappingSchemaVersionProfile")]
public interface IIfcMappingSchemaVersionProfileFacade : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    /// <summary>
    /// The IFC schema version the profile's class rules serve.
    /// </summary>
    [FamilyProperty(nameof(SchemaVersion), nameof(SchemaVersion), "IfcMappingSchemaVersionProfile", PropertyEditMode.Hidden)]
    IfcVersion SchemaVersion { get; }
}

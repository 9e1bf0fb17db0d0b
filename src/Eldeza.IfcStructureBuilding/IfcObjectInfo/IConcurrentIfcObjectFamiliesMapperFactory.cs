using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Utils;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

/// <summary>
/// Creates the mappers of IFC object properties to families.
/// </summary>
public interface IConcurrentIfcObjectFamiliesMapperFactory
{
    /// <summary>
    /// Creates a mapper for one import.
    /// </summary>
    IIfcObjectFamiliesMapper Create (RepositoryWriteAccess writeAccess, IIfcMappingProfile? mappingProfile,
        IfcPropertiesImportMode propertiesImportMode, IErrorsCollector errorsCollector);
}

using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Utils;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

/// <summary>
/// Creates the builders of IFC project info.
/// </summary>
internal interface IConcurrentIfcProjectInfoBuilderFactory
{
    /// <summary>
    /// Creates a builder for one build of a project info.
    /// </summary>
    IfcProjectInfoBuilder Create (RepositoryWriteAccess writeAccess, IIfcMappingProfile? mappingProfile,
        IfcPropertiesImportMode propertiesImportMode, IErrorsCollector errorsCollector);
}

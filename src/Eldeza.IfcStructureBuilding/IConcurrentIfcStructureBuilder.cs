using Eldeza.IfcImport.Primitives;
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.IfcStructureBuilding;

/// <summary>
/// Builds the model structure of an imported IFC project.
/// </summary>
public interface IConcurrentIfcStructureBuilder
{
    /// <summary>
    /// Builds the structure of the project's instances whose class is not excluded.
    /// </summary>
    IfcModelStructure BuildStructure (RepositoryWriteAccess writeAccess,
        IfcProjectDataTransferObject ifcProjectDto,
        ConstantSet<string> excludedTypes,
        IfcPropertiesImportMode propertiesImportMode,
        IErrorsCollector errorsCollector,
        IIfcMappingProfile? mappingProfile = null);
}

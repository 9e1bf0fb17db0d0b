/*
 * Turns an imported IFC project transfer object into the model structure in two passes. First,
 * each object instance is fed to a project info builder requested from the injected factory,
 * together with its index in the transfer object's list. Instances whose class name is in the
 * excluded set, or is IfcProject, are skipped. Then IfcModelStructureBuilder links the builder's
 * components using the project's decomposition, containment and fills/voids relations.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcMapping;
using Eldeza.IfcStructureBuilding.IfcObjectInfo;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.IfcStructureBuilding;

[InstancePerMatchingLifetimeScope (typeof (IProjectLifetimeTag))]
internal sealed class ConcurrentIfcStructureBuilder : IConcurrentIfcStructureBuilder
{
    #region Backing fields

    private const string IfcProjectClassName = "IfcProject";
    private readonly IConcurrentIfcProjectInfoBuilderFactory _projectInfoBuilderFactory;

    #endregion

    public ConcurrentIfcStructureBuilder (IConcurrentIfcProjectInfoBuilderFactory projectInfoBuilderFactory)
    {
        Guard.ThrowIf.Argument.IsNull (projectInfoBuilderFactory);
        _projectInfoBuilderFactory = projectInfoBuilderFactory;
    }

    public IfcModelStructure BuildStructure
        (Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess, 
        IfcProjectDataTransferObject ifcProjectDto, 
        ConstantSet<string> excludedTypes, 
        IfcPropertiesImportMode propertiesImportMode,
        IErrorsCollector errorsCollector,
        IIfcMappingProfile? mappingProfile = null)
    {
        Guard.ThrowIf.Argument.IsNull (ifcProjectDto);
        Guard.ThrowIf.Argument.IsStructNotInitialized (excludedTypes.IsValid);
        Guard.ThrowIf.Argument.IsNull (errorsCollector);

        IfcProjectInfoBuilder builder = _projectInfoBuilderFactory.Create (writeAccess, mappingProfile, propertiesImportMode, errorsCollector);
        // An index loop lets each instance's position in the transfer object's list reach
        // AddInstance. Skipped instances leave gaps, so the indices passed on are not contiguous.
        for (int objectInstanceIndex = 0; objectInstanceIndex < ifcProjectDto.ObjectInstances.Count; objectInstanceIndex++) {
            ObjectInstanceDataTransferObject objectInstance = ifcProjectDto.ObjectInstances[objectInstanceIndex];

            if (!ShouldImport (objectInstance.IfcObjectClass, excludedTypes)) {
                continue;
            }
            builder.AddInstance (objectInstance, objectInstanceIndex);
        }
        IfcProjectInfo projectInfo = builder.Build ();

        return IfcModelStructureBuilder.BuildStructure
            (projectInfo.Components, ifcProjectDto.DecomposesRelations, ifcProjectDto.ContainedInRelations, ifcProjectDto.FillsOrVoidsRelations);
    }

    private static bool ShouldImport (IfcObjectClass ifcObjectClass, ConstantSet<string> excludedClassNames)
    {
        // The comparison is ordinal, so the class name must match IfcProject exactly, case
        // included. The project root is skipped even when the excluded set is empty.
        return !excludedClassNames.Contains (ifcObjectClass.Name) && !ifcObjectClass.Name.Equals (IfcProjectClassName, StringComparison.Ordinal);
    }
}

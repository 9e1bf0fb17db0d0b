/*
 * Bundles the services, caches and exclusion settings that one IFC export passes around. The
 * constructor checks that every reference argument is non-null and that both ConstantSet arguments
 * report IsValid. The properties are read-only, but objects such as BuiltTypeDtoCache and
 * GraphicMeshCache are held by reference. Entries added through one holder of the context are
 * therefore seen by every other holder, and by the caller that supplied them.
 */
using System.Collections.Generic;
using Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Import.CommandHandlers;

internal sealed class IfcExportContext
{
    private readonly Dictionary<InstanceId, bool> _systemAvailability = new();

    public IfcExportContext(
        IRepositoryReadAccess readAccess,
        IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder,
        IfcExportGraphicMeshCache graphicMeshCache,
        Dictionary<IReadOnlyProduct, BuiltObjectType> builtTypeDtoCache,
        IFamilyBuildingProvider familyBuildingProvider,
        IErrorsCollector errorsCollector,
        ConstantSet<InstanceId> instancesToExcludeFromExport,
        ConstantSet<InstanceId> excludedSystems,
        InstanceClassTranslationRuleRegistry instanceRuleRegistry,
        IfcExportSpatialStructure spatialStructure)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(ifcProjectDtoBuilder);
        Guard.ThrowIf.Argument.IsNull(graphicMeshCache);
        Guard.ThrowIf.Argument.IsNull(builtTypeDtoCache);
        Guard.ThrowIf.Argument.IsNull(familyBuildingProvider);
        Guard.ThrowIf.Argument.IsNull(errorsCollector);
        // ConstantSet arguments are validated through their IsValid flag rather than with a null
        // check.
        Guard.ThrowIf.Argument.IsStructNotInitialized(instancesToExcludeFromExport.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(excludedSystems.IsValid);
        Guard.ThrowIf.Argument.IsNull(instanceRuleRegistry);
        Guard.ThrowIf.Argument.IsNull(spatialStructure);

        ReadAccess = readAccess;
        IfcProjectDtoBuilder = ifcProjectDtoBuilder;
        GraphicMeshCache = graphicMeshCache;
        BuiltTypeDtoCache = builtTypeDtoCache;
        FamilyBuildingProvider = familyBuildingProvider;
        ErrorsCollector = errorsCollector;
        InstancesToExcludeFromExport = instancesToExcludeFromExport;
        ExcludedSystems = excludedSystems;
        InstanceRuleRegistry = instanceRuleRegistry;
        SpatialStructure = spatialStructure;
    }

    public IRepositoryReadAccess ReadAccess { get; }

    public IfcProjectDataTransferObjectBuilder IfcProjectDtoBuilder { get; }

    public IfcExportGraphicMeshCache GraphicMeshCache { get; }

    /// <summary>
    /// The caller's dictionary is stored as is, so types built during the export stay visible to
    /// that caller and to every user of this context.
    /// </summary>
    public Dictionary<IReadOnlyProduct, BuiltObjectType> BuiltTypeDtoCache { get; }

    public IFamilyBuildingProvider FamilyBuildingProvider { get; }

    public IErrorsCollector ErrorsCollector { get; }

    /// <summary>
    /// Kept separate from ExcludedSystems: this set lists individual instances to leave out, while
    /// systems are tested through IsSystemExcluded.
    /// </summary>
    public ConstantSet<InstanceId> InstancesToExcludeFromExport { get; }

    public ConstantSet<InstanceId> ExcludedSystems { get; }

    public InstanceClassTranslationRuleRegistry InstanceRuleRegistry { get; }

    public IfcExportSpatialStructure SpatialStructure { get; }

    /// <summary>
    /// True when the system is one of those left out of the export.
    /// </summary>
    public bool IsSystemExcluded(InstanceId systemId) => ExcludedSystems.Contains(systemId);
}

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcMapping;
using NonBlocking;
using Eldeza.IfcStructureBuilding.IfcObjectInfo.Families;
using Eldeza.MeshDecimation.Comparers;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.Utils;
using Prisarix.Common.Extensions;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo;

/// <summary>
///     An implementation of the <see cref="IConcurrentIfcProjectInfoBuilderFactory" /> interface.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcProjectInfoBuilderFactory : IConcurrentIfcProjectInfoBuilderFactory
{
    private readonly IConcurrentIfcInstanceClassificationCache _instanceClassificationCache;
    private readonly IDeterministicMeshEqualityComparer _meshEqualityComparer;
    private readonly IConcurrentIfcObjectFamiliesMapperFactory _objectFamiliesMapperFactory;
    private readonly IConcurrentIfcFamilyCreator _familyCreator;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ConcurrentIfcProjectInfoBuilderFactory" /> class.
    /// </summary>
    /// <param name="instanceClassificationCache">A cache of IFC instance classifications.</param>
    /// <param name="meshEqualityComparer">A comparer for testing the mesh equality.</param>
    /// <param name="objectFamiliesMapperFactory">A factory for creating IFC object families mappers.</param>
    /// <param name="familyCreator">A creator of IFC families.</param>
    /// <exception cref="ArgumentNullException">
    ///     <paramref name="instanceClassificationCache" /> is <see langword="null" />;<br />
    ///     <paramref name="meshEqualityComparer" /> is <see langword="null" />;<br />
    ///     <paramref name="objectFamiliesMapperFactory" /> is <see langword="null" />;<br />
    ///     <paramref name="familyCreator" /> is <see langword="null" />.
    /// </exception>
    public ConcurrentIfcProjectInfoBuilderFactory(IConcurrentIfcInstanceClassificationCache instanceClassificationCache,
        IDeterministicMeshEqualityComparer meshEqualityComparer,
        IConcurrentIfcObjectFamiliesMapperFactory objectFamiliesMapperFactory,
        IConcurrentIfcFamilyCreator familyCreator)
    {
        Guard.ThrowIf.Argument.IsNull(instanceClassificationCache);
        Guard.ThrowIf.Argument.IsNull(meshEqualityComparer);
        Guard.ThrowIf.Argument.IsNull(objectFamiliesMapperFactory);
        Guard.ThrowIf.Argument.IsNull(familyCreator);

        _instanceClassificationCache = instanceClassificationCache;
        _meshEqualityComparer = meshEqualityComparer;
        _objectFamiliesMapperFactory = objectFamiliesMapperFactory;
        _familyCreator = familyCreator;
    }

    /// <summary>
    /// Each call gets a fresh families mapper and a fresh mesh cache, so mesh deduplication is
    /// limited to one build. The classification cache and family creator are shared across the
    /// project scope.
    /// </summary>
    public IfcProjectInfoBuilder Create(RepositoryWriteAccess writeAccess, IIfcMappingProfile? mappingProfile,
        IfcPropertiesImportMode propertiesImportMode, IErrorsCollector errorsCollector)
    {
        // Only the error collector is checked here. The write access and mapping profile are
        // passed to the mapper factory as they are, and the profile may be null.
        Guard.ThrowIf.Argument.IsNull(errorsCollector);

        return new IfcProjectInfoBuilder(errorsCollector, _instanceClassificationCache,
            _familyCreator, _objectFamiliesMapperFactory.Create(writeAccess, mappingProfile, propertiesImportMode,
                errorsCollector),
            new CompressedMeshProvider(_meshEqualityComparer));
    }
}

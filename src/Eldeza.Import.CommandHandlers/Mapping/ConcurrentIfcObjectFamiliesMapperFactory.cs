/*
 * Creates IfcObjectFamiliesMapper instances for imports. The constructor keeps the injected
 * services and also pulls a TypeDefinitionId converter from the schema once. Every Create call
 * reuses those shared pieces. It also builds new helpers per call (family descriptions, default
 * mapping registry, property description resolver) from the caller's write access and errors
 * collector.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcStructureBuilding.IfcObjectInfo;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ExpressionEvaluator;

namespace Eldeza.Import.CommandHandlers.Mapping;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentIfcObjectFamiliesMapperFactory : IConcurrentIfcObjectFamiliesMapperFactory
{
    private readonly IIfcMapConfigLoader _ifcMapConfigLoader;
    private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
    private readonly IConcurrentIfcPropertyProvider _ifcPropertyProvider;
    private readonly IDtoConverter<TypeDefinitionId, DtoTypeDefinitionId> _typeDefinitionIdConverter;
    
    public ConcurrentIfcObjectFamiliesMapperFactory(IIfcMapConfigLoader ifcMapConfigLoader, IConcurrentExpressionEvaluator expressionEvaluator, IConcurrentIfcPropertyProvider ifcPropertyProvider, IConcurrentTypeDefinitionSchema typeDefinitionSchema)
    {
        Guard.ThrowIf.Argument.IsNull(ifcMapConfigLoader, nameof(ifcMapConfigLoader));
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator, nameof(expressionEvaluator));
        Guard.ThrowIf.Argument.IsNull(ifcPropertyProvider, nameof(ifcPropertyProvider));
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
        
        _ifcMapConfigLoader = ifcMapConfigLoader;
        _expressionEvaluator = expressionEvaluator;
        _ifcPropertyProvider = ifcPropertyProvider;
        // The converter is looked up once for TypeDefinitionId and cast to the generic interface.
        // If the schema returns a converter of another type, the cast throws InvalidCastException
        // while this factory is being constructed.
        _typeDefinitionIdConverter = (IDtoConverter<TypeDefinitionId, DtoTypeDefinitionId>)typeDefinitionSchema.GetTypeDefinition(typeof(TypeDefinitionId)).DtoConverter;
    }
    
    public IIfcObjectFamiliesMapper Create(Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess,  Eldeza.IfcMapping.IIfcMappingProfile? mappingProfile, Eldeza.IfcMapping.IfcPropertiesImportMode propertiesImportMode, Eldeza.Utils.IErrorsCollector errorsCollector)
    {
        // Only errorsCollector is guarded here; mappingProfile is nullable and is passed to the
        // mapper as given.
        Guard.ThrowIf.Argument.IsNull(errorsCollector, nameof(errorsCollector));
        
        // The three read-side helpers built below all share this single read access, which is
        // taken from writeAccess.
        var readAccess = writeAccess.ReadAccess;
        
        // Each call gets a new mapper and new helpers. Only the injected services and the
        // converter are reused across calls.
        return new IfcObjectFamiliesMapper(
            _ifcPropertyProvider,
            _typeDefinitionIdConverter,
            mappingProfile,
            new FamilyDescriptionProvider(readAccess),
            _expressionEvaluator,
            new IfcDefaultMappingRegistry(_ifcMapConfigLoader, errorsCollector, readAccess),
            new IfcPropertyDescriptionResolver(readAccess),
            writeAccess,
            errorsCollector,
            propertiesImportMode
        );
    }
}

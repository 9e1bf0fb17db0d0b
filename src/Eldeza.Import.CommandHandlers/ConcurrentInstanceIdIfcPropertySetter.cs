/*
 * Adds a string property holding a product instance's id to an IFC object-instance builder, under
 * a property set and a property that share the same name. The constructor resolves the DTO type
 * definition id for string once from the type definition schema, and every call reuses it.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.IfcImport.Primitives;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentInstanceIdIfcPropertySetter : IConcurrentInstanceIdIfcPropertySetter
    {
        private const string PropertySetName = "Component instance ID";
        private const string PropertyName = "Component instance ID";

        private readonly DtoTypeDefinitionId _stringDtoTypeDefinitionId;

        public ConcurrentInstanceIdIfcPropertySetter(
            IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        {
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            _stringDtoTypeDefinitionId = GetStringDtoTypeDefinitionId(typeDefinitionSchema);
        }

        public void SetInstanceIdProperty(ProductInstanceId instanceId,
            ObjectInstanceDataTransferObjectBuilder objectInstanceBuilder)
        {
            ThrowIf.Argument.IsNull(objectInstanceBuilder, nameof(objectInstanceBuilder));

            // The value is the id's ToString text, tagged with the string type id. The DTO is
            // supplied as a factory to TrySet rather than built up front.
            objectInstanceBuilder.GetOrAddPropertySetBuilder(PropertySetName)
                .TrySet(PropertyName, () => new PropertyDataTransferObject(
                    PropertyName,
                    instanceId.ToString(),
                    _stringDtoTypeDefinitionId));
        }

        /// <summary>
        /// Two lookups: the string type's definition gives a TypeDefinitionId, and the converter
        /// registered on TypeDefinitionId's own definition turns it into DTO form. The cast throws
        /// if that converter is of another type, which makes construction fail.
        /// </summary>
        private static DtoTypeDefinitionId GetStringDtoTypeDefinitionId(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        {
            var stringTypeDefinition = typeDefinitionSchema.GetTypeDefinition(typeof(string));
            var typeDefinitionIdConverter = (IDtoConverter<TypeDefinitionId, DtoTypeDefinitionId>)typeDefinitionSchema
                .GetTypeDefinition(typeof(TypeDefinitionId))
                .DtoConverter;

            return typeDefinitionIdConverter.ToDto(stringTypeDefinition.TypeDefinitionId);
        }
    }
}

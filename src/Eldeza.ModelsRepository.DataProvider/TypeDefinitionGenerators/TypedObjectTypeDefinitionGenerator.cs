/*
 * Builds the typed-object type definition around a caller-supplied concurrent custom type
 * serializer, which is passed into the DTO converter that the definition is built from.
 */
using Prisarix.Common.Guard;
using Eldeza.DataEnum;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[AggregatingTypeDefinitionGenerator]
internal sealed class TypedObjectTypeDefinitionGenerator : IAggregatingTypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition(IConcurrentCustomTypeSerializer customTypeSerializer)
    {
        // A null serializer is rejected here, before any converter or definition is created.
        ThrowIf.Argument.IsNull(customTypeSerializer);

        var dtoConverter = new DtoTypedObjectConverter(customTypeSerializer);
        return new TypedObjectTypeDefinition(dtoConverter);
    }
}

/*
 * Builds the property filter condition type definition from a custom type serializer. The
 * serializer is wrapped in a DtoTypedObjectConverter, which feeds a
 * PropertyFilterConditionConverter.
 */
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitionGenerators
{
    /// <inheritdoc />
    [AggregatingTypeDefinitionGenerator]
    internal sealed class PropertyFilterConditionDtoConverterGenerator : IAggregatingTypeDefinitionGenerator
    {
        /// <inheritdoc />
        public ITypeDefinition CreateTypeDefinition(IConcurrentCustomTypeSerializer customTypeSerializer)
        {
            // Null is rejected because the nested typed-object converter needs the serializer.
            Guard.ThrowIf.Argument.IsNull(customTypeSerializer, nameof(customTypeSerializer));

            return new PropertyFilterConditionTypeDefinition(new PropertyFilterConditionConverter(new DtoTypedObjectConverter(customTypeSerializer)));
        }
    }
}

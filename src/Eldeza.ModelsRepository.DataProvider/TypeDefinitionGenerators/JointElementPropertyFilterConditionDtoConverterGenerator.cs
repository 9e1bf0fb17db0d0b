/*
 * Builds the joint-element property filter condition type definition from a custom type serializer
 * instead of from an item type definition. The serializer goes into a DtoTypedObjectConverter,
 * which is passed into the condition converter.
 */
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitionGenerators
{
    /// <inheritdoc />
    [AggregatingTypeDefinitionGenerator]
    internal sealed class JointElementPropertyFilterConditionDtoConverterGenerator : IAggregatingTypeDefinitionGenerator
    {
        /// <inheritdoc />
        public ITypeDefinition CreateTypeDefinition(IConcurrentCustomTypeSerializer customTypeSerializer)
        {
            // Without a serializer, the typed-object converter nested in the condition converter
            // would have nothing to serialize with, so null is rejected here.
            Guard.ThrowIf.Argument.IsNull(customTypeSerializer, nameof(customTypeSerializer));

            return new JointElementPropertyFilterConditionTypeDefinition(new DtoJointElementPropertyFilterConditionConverter(new DtoTypedObjectConverter(customTypeSerializer)));
        }
    }
}

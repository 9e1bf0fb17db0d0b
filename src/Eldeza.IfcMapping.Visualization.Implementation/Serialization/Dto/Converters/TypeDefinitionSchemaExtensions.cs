/*
 * Gets the DTO converter that the type definition schema holds for TValue. It throws
 * InvalidOperationException when TValue has no definition or when its converter is not an
 * IDtoConverter<TValue, TDto>, so a converter registered for a different DTO type also fails.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization.Dto.Converters;

internal static class TypeDefinitionSchemaExtensions
{
	public static IDtoConverter<TValue, TDto> GetConverterOrThrow<TValue, TDto>(
		this IConcurrentTypeDefinitionSchema typeDefinitionSchema)
	{
		Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
		
		if (typeDefinitionSchema.TryGetTypeDefinition(typeof(TValue), out var typeDefinition) &&
		    typeDefinition.DtoConverter is IDtoConverter<TValue, TDto> converter)
		{
			return converter;
		}

		throw new InvalidOperationException($"Could not find converter for type {typeof(TValue)}");
	}
}

/*
 * Looks up the type definition registered for TValue in a concurrent schema and returns its DTO
 * converter typed as IDtoConverter<TValue, TDto>. A null schema, a missing definition and a
 * mismatched converter are all rejected instead of returned.
 */
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using System;

namespace Eldeza.TableView.Visualization;

internal static class ConcurrentTypeDefinitionSchemaExtensions
{
    public static IDtoConverter<TValue, TDto> GetDtoConverterOrThrow<TValue, TDto>(this IConcurrentTypeDefinitionSchema typeDefinitionSchema)
    {
        ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));

        if (!typeDefinitionSchema.TryGetTypeDefinition(typeof(TValue), out var instanceIdTypeDefinition))
        {
            throw new ArgumentException($"Type definition for the type {typeof(TValue)} was not found");
        }

        // The as-cast yields null when the stored converter has other type arguments, and the
        // guard below rejects that.
        var instanceIdConverter = instanceIdTypeDefinition.DtoConverter as IDtoConverter<TValue, TDto>;

        ThrowIf.Variable.IsNull(instanceIdConverter, nameof(instanceIdConverter));

        return instanceIdConverter;
    }
}

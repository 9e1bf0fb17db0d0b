/*
 * Contract for building one type definition, given a concurrent custom-type serializer.
 */
using System.Diagnostics.CodeAnalysis;

using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Eldeza.ModelsRepository.DataProvider;

public interface IAggregatingTypeDefinitionGenerator
{
    ITypeDefinition CreateTypeDefinition(IConcurrentCustomTypeSerializer customTypeSerializer);
}

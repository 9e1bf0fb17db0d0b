/*
 * Builds a type definition from an existing one, using the given item and DTO types.
 */
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Eldeza.ModelsRepository.DataProvider;

public interface ITypeDefinitionGenerator
{
    ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition);
}

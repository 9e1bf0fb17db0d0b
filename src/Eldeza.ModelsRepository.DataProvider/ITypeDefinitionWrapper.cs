/*
 * An internal contract that produces a type definition through a supplied generator.
 */
namespace Eldeza.ModelsRepository.DataProvider;

internal interface ITypeDefinitionWrapper
{
    ITypeDefinition GenerateTypeDefinition(ITypeDefinitionGenerator generator);
}

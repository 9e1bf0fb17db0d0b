/*
 * Binds an untyped ITypeDefinition to its value and DTO types as generic arguments, so that a
 * generator can be called with those types without the caller knowing them.
 */
using System;

namespace Eldeza.ModelsRepository.DataProvider;

internal sealed class TypeDefinitionWrapper<TValue, TDto> : ITypeDefinitionWrapper
{
    private readonly ITypeDefinition _typeDefinition;
    public TypeDefinitionWrapper(ITypeDefinition typeDefinition)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinition);
        _typeDefinition = typeDefinition;
        // Both checks run at construction, so no wrapper can exist whose generic arguments
        // disagree with its definition.
        Guard.ThrowIf.Precondition.Failed(_typeDefinition.ValueType == typeof(TValue), "TypeDefinition is not for TValue");
        Guard.ThrowIf.Precondition.Failed(_typeDefinition.DtoConverter.DtoType == typeof(TDto), "TypeDefinition is not for TDto");

    }

    public ITypeDefinition GenerateTypeDefinition(ITypeDefinitionGenerator generator)
    {
        Guard.ThrowIf.Argument.IsNull(generator);
        return generator.CreateTypeDefinition<TValue, TDto>(_typeDefinition);
    }
}

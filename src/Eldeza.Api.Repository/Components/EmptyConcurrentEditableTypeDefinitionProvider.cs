/*
 * Provides an editable type definition provider whose list of type definitions is always empty and
 * shared.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Api.Repository.Components;

internal sealed class EmptyConcurrentEditableTypeDefinitionProvider : IConcurrentEditableTypeDefinitionProvider
{
    /// <inheritdoc />
    public IReadOnlyList<ITypeDefinition> TypeDefinitions { get; } = [];
}

/*
 * Exposes a read-only, indexed list of type definitions.
 */
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataProvider;

public interface IConcurrentEditableTypeDefinitionProvider
{
    IReadOnlyList<ITypeDefinition> TypeDefinitions { get; }
}

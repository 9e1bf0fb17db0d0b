using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The defined (not generated) type definitions that user options may use
/// (<see cref="ITypeDefinition.CanUseInCustomFamilies"/>): the types of product property changes and
/// parameter filters.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentEditableTypeDefinitionProvider : IConcurrentEditableTypeDefinitionProvider
{
    public ConcurrentEditableTypeDefinitionProvider(IEnumerable<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);

        TypeDefinitions = typeDefinitions.Where(typeDefinition => typeDefinition.CanUseInCustomFamilies).ToList();
    }

    /// <inheritdoc />
    public IReadOnlyList<ITypeDefinition> TypeDefinitions { get; }
}

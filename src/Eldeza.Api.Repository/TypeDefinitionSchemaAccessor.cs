using Eldeza.Api.Repository.Components;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Api.Repository;

/// <summary>
/// A helper class with get-only static properties
/// providing access to the default <see cref="IConcurrentTypeDefinitionSchema"/> instance.
/// </summary>
public static class TypeDefinitionSchemaAccessor
{
    /// <summary>
    /// Gets the default <see cref="IConcurrentTypeDefinitionSchema"/> instance.
    /// </summary>
    /// <value>The default type definition schema.</value>
    public static IConcurrentTypeDefinitionSchema Default => ApplicationScope.ResolverAccess.Resolve<IConcurrentTypeDefinitionSchema>();
}

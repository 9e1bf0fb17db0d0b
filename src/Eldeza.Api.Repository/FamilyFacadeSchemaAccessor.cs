using Eldeza.Api.Repository.Components;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Api.Repository;

/// <summary>
/// A helper class with get-only static properties
/// providing access to the default <see cref="IConcurrentFamilyFacadeSchema"/> instance.
/// </summary>
public static class FamilyFacadeSchemaAccessor
{
    /// <summary>
    /// Gets the default <see cref="IConcurrentFamilyFacadeSchema"/> instance.
    /// </summary>
    /// <value>The default family facade schema.</value>
    public static IConcurrentFamilyFacadeSchema Default => ApplicationScope.ResolverAccess.Resolve<IConcurrentFamilyFacadeSchema>();
}

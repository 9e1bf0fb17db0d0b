using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Eldeza.CadPlatform.CadObjectInheritors;

namespace Eldeza.CadViewEntities;

/// <summary>
/// The database provider that is defined. The purpose is to have a strongly typed value as a provider.
/// </summary>
public sealed record PredefinedDatabaseProvider(CadDatabaseCookie DatabaseCookie) : IEntityDatabaseProvider
{
    /// <summary>
    /// Always returns the cookie given at construction.
    /// </summary>
    public CadDatabaseCookie GetDatabase()
    {
        return DatabaseCookie;
    }
}

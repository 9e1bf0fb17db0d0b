using Eldeza.CadPlatform.CadObjectInheritors;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Обертка под <see cref="IEntityDatabaseProvider"/> для предоставления интерфейса через
/// <see cref="CadDatabaseCookie"/>.
/// </summary>
public readonly ref struct EntityDatabaseProvider
{
    /// <inheritdoc cref="IEntityDatabaseProvider"/>
    private readonly IEntityDatabaseProvider _entityDatabaseProvider;

    /// <inheritdoc cref="EntityDatabaseProvider"/>
    public EntityDatabaseProvider(IEntityDatabaseProvider entityDatabaseProvider)
    {
        // The null check runs here so that GetDatabase can always call the wrapped provider
        // without checking.
        Guard.ThrowIf.Argument.IsNull(entityDatabaseProvider);
        _entityDatabaseProvider = entityDatabaseProvider;
    }

    /// <inheritdoc cref="IEntityDatabaseProvider.GetDatabase"/>
    public CadDatabaseCookie GetDatabase() =>
        _entityDatabaseProvider.GetDatabase();
}

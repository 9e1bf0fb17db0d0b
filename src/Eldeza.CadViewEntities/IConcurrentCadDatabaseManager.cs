/*
 * Extends the database provider with a DatabaseClosed notification that carries the DocManager,
 * the database provider and the closed database's path.
 */
#nullable enable
#nullable enable
#nullable enable
#nullable enable

using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities;

public interface IConcurrentCadDatabaseManager : IConcurrentCadDatabaseProvider {
    void DatabaseClosed(DocManager docManager, CadDatabaseProvider databaseProvider, string databasePath);
}

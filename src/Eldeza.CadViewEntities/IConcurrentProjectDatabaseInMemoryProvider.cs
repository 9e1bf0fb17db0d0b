/*
 * Yields a CadDatabaseId, taking the DocManager that serves as the database opener.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities;

public interface IConcurrentProjectDatabaseInMemoryProvider
{
    CadDatabaseId GetOrCreateDatabase(DocManager databaseOpener);
}

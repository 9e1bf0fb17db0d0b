/*
 * Reports the database ids of documents with an executing command, and whether any command runs at
 * all.
 */
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Reactors.DocumentReactors
{
    public interface IConcurrentExecutingProjectRelatedLockingCommandsProvider
    {
        IEnumerable<CadDatabaseId> GetDocumentsDatabasesIdsWithExecutingCommand();

        bool IsAnyCommandRunning();
    }
}

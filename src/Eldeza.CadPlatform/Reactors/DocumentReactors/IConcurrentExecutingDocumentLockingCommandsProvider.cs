/*
 * Lists executing commands that have a related document, as ExecutingCommand items.
 */
using System.Collections.Generic;

namespace Eldeza.CadPlatform.Reactors.DocumentReactors
{
    public interface IConcurrentExecutingDocumentLockingCommandsProvider
    {
        IEnumerable<ExecutingCommand> GetExecutingCommandsWithRelatedDocument();
    }
}

/*
 * Contract for sending command strings. TrySendStringToExecute reports success as a bool and takes
 * optional activate, wrapUpInactiveDoc and echoString flags; the string is marked as not
 * localizable. CanSendStringToExecute is a separate query, and TryInterruptAsync targets a
 * database id.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform
{
    [PublicAPI]
    public interface IConcurrentCadCommandLineManager
    {
        bool TrySendStringToExecute([Localizable(false)] string @string, bool activate = true,
            bool wrapUpInactiveDoc = false, bool echoString = true);

        bool CanSendStringToExecute();

        Task TryInterruptAsync(CadDatabaseId databaseId);
    }
}

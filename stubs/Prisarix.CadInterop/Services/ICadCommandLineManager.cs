// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's command line.
using System.Threading.Tasks;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Sends text to the host's command line and interrupts commands.
    /// </summary>
    public interface ICadCommandLineManager
    {
        bool TrySendStringToExecute(string @string, bool activate, bool wrapUpInactiveDoc, bool echoString);

        bool CanSendStringToExecute();

        Task TryInterruptAsync(CadDatabaseId databaseId);
    }
}

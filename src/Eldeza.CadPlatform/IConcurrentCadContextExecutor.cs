/*
 * Declares three ways to run a CadEnvironmentAction: Send, SendIgnoringStop and Execute, which is
 * the only one taking a CancellationToken.
 */
#nullable enable

using System.Threading;
using JetBrains.Annotations;

namespace Eldeza.CadPlatform
{
    [PublicAPI]
    public interface IConcurrentCadContextExecutor
    {
        void Send(CadEnvironmentAction action);

        void SendIgnoringStop(CadEnvironmentAction action);

        void Execute(CadEnvironmentAction action, CancellationToken cancellationToken);
    }
}

// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's executor of work in the CAD context.
using System;
using System.Threading;

namespace Prisarix.CadInterop.Context
{
    /// <summary>
    /// Queues work for the CAD context and reports how each action ended.
    /// </summary>
    public interface ICadContextExecutor
    {
        event Action<ActionDoneEventArgs>? ActionDone;

        event Action<ActionFailedEventArgs>? ActionFailed;

        event Action<ActionCancelledEventArgs>? ActionCancelled;

        void Send(CadEnvironmentAction action);

        void Execute(CadEnvironmentAction action, CancellationToken cancellationToken);
    }
}

// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the dispatcher contract the host's gate uses to reach the plug-in's UI thread.
using System;
using System.Threading;

namespace Prisarix.CadInterop
{
    /// <summary>
    /// Runs host callbacks on the CAD main thread.
    /// </summary>
    public interface IPrisarixDispatcher
    {
        int ThreadId { get; }

        void Execute(Action callback);

        void Execute(Action callback, PrisarixDispatcherPriority priority, CancellationToken cancellationToken);

        void Send(Action callback, PrisarixDispatcherPriority priority, CancellationToken cancellationToken);
    }
}

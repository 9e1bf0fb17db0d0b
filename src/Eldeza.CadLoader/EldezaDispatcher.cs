/*
 * Wraps a WPF Dispatcher as the gate's dispatcher, with the dispatcher's thread id fixed at
 * construction. Execute uses Invoke and blocks until the callback has run on that thread. Send
 * queues the callback with InvokeAsync and returns without waiting. Both map the gate's three
 * priorities onto WPF priorities.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using Prisarix.CadInterop;

namespace Eldeza.CadLoader
{
    internal sealed class EldezaDispatcher : IPrisarixDispatcher
    {
        private readonly Dispatcher _dispatcher;

        internal EldezaDispatcher(Dispatcher dispatcher)
        {
            Guard.ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));
            _dispatcher = dispatcher;
            ThreadId = _dispatcher.Thread.ManagedThreadId;
        }

        public int ThreadId { get; }

        public void Execute(Action callback)
        {
            Guard.ThrowIf.Argument.IsNull(callback, nameof(callback));
            // The short form runs at System priority, which maps to Send, the highest WPF
            // dispatcher priority.
            Execute(callback, PrisarixDispatcherPriority.System, CancellationToken.None);
        }

        public void Execute(Action callback, PrisarixDispatcherPriority priority, CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(callback, nameof(callback));
            _dispatcher.Invoke(callback, ConvertPriority(priority), cancellationToken);
        }

        public void Send(Action callback, PrisarixDispatcherPriority priority, CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(callback, nameof(callback));
            _dispatcher.InvokeAsync(callback, ConvertPriority(priority), cancellationToken);
        }

        private DispatcherPriority ConvertPriority(PrisarixDispatcherPriority priority)
        {
            // Operation maps to Normal, and User maps to ApplicationIdle, which runs only once the
            // dispatcher is idle. Any other value throws.
            return priority switch
            {
                PrisarixDispatcherPriority.Operation => DispatcherPriority.Normal,
                PrisarixDispatcherPriority.System => DispatcherPriority.Send,
                PrisarixDispatcherPriority.User => DispatcherPriority.ApplicationIdle,
                _ => throw new ArgumentOutOfRangeException(nameof(priority)),
            };
        }
    }
}

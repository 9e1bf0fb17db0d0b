/*
 * Logs and times each OnRaise delivery of ProjectLifetimeChangedEventArgs to a wrapped event
 * subscriber before forwarding it. The wrapped object must implement both the plain and the
 * generic subscriber interfaces; the constructor casts it to each, and OnRaise goes through the
 * generic one. A Debug entry is written on entry with the event pack, and another on return with
 * the Task and elapsed milliseconds. A synchronous failure is logged as a Warning and rethrown.
 */
using System.Text;
using Eldeza.EventBroker;
using Eldeza.Project;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

#pragma warning disable S103 // Lines should not be too long

namespace Eldeza.ProjectExplorer.ViewModels
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    public sealed class CallLoggerForProjectExplorerSearchFilterReseter : global::Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.Project.IConcurrentProjectManager,Eldeza.Project.ProjectLifetimeChangedEventArgs,Eldeza.EventBroker.Strategies.IStraightPublishStrategy,Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber
    {

        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.Project.IConcurrentProjectManager,Eldeza.Project.ProjectLifetimeChangedEventArgs,Eldeza.EventBroker.Strategies.IStraightPublishStrategy,Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item1;
        
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// The class is public but this constructor is internal, so instances can only be built
        /// inside this assembly. Null for either argument is refused by the guard calls, and a
        /// missing interface makes a cast throw InvalidCastException.
        /// </summary>
        internal CallLoggerForProjectExplorerSearchFilterReseter(System.Object __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            this.__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.Project.IConcurrentProjectManager,Eldeza.Project.ProjectLifetimeChangedEventArgs,Eldeza.EventBroker.Strategies.IStraightPublishStrategy,Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value;
        }

        public global::System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<global::Eldeza.Project.ProjectLifetimeChangedEventArgs> pack)
        {
            System.String methodName = "Eldeza.ProjectExplorer.ViewModels.ProjectExplorerSearchFilterReseter.OnRaise";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.Project.ProjectLifetimeChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The stopwatch stops as soon as the Task is returned, so the logged milliseconds
                // cover only the synchronous part of the handler, not its completion. An exception
                // stored in the returned Task does not reach the catch block; it surfaces only
                // when the caller awaits the task.
                global::System.Threading.Tasks.Task methodReturnValue = this.__item1.OnRaise(pack);
                watch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, methodReturnValue, watch.ElapsedMilliseconds);
                return methodReturnValue;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }

        }

    }

}

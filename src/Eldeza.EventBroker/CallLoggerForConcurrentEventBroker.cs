/*
 * Forwards every broker, publisher and dispose call to one wrapped object and logs each call. At
 * debug level it logs the call and its arguments first, then the return value (if any) and the
 * elapsed milliseconds. Any exception is logged at warning level and then rethrown. The
 * constructor casts a single object into three fields, one per interface, and each method uses the
 * field that matches the interface it implements. The logger is the only other state and is shared
 * by all methods. Every logged method name refers to ConcurrentEventBroker, so log entries read as
 * calls on the wrapped broker rather than on this wrapper.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.EventBroker
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed partial class CallLoggerForConcurrentEventBroker : IDisposable, IConcurrentEventBroker,
        IConcurrentEventPublisher
    {
        /// <summary>
        /// These three fields refer to the same instance; this one serves subscriber preparation
        /// and removal, __item1 serves both Publish overloads and __item2 serves Dispose.
        /// </summary>
        private readonly global::Eldeza.EventBroker.IConcurrentEventBroker __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventPublisher __item1;
        private readonly global::System.IDisposable __item2;

        /// <summary>
        /// The parameter is typed object so that one instance can fill all three interface fields.
        /// An explicit cast throws InvalidCastException if the object lacks any of the three
        /// interfaces, so a mismatched object fails here rather than at its first call.
        /// </summary>
        internal CallLoggerForConcurrentEventBroker(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = (global::Eldeza.EventBroker.IConcurrentEventBroker) __value;
            this.__item1 = (global::Eldeza.EventBroker.IConcurrentEventPublisher) __value;
            this.__item2 = (global::System.IDisposable) __value;
        }

        private readonly ILogger _logger;
    }
}

namespace Eldeza.EventBroker
{
    partial class CallLoggerForConcurrentEventBroker
    {
        public Eldeza.EventBroker.ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
            PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
            where TEventArgs : global::System.EventArgs
            where TPublishStrategy : class, global::Eldeza.EventBroker.IPublishStrategy
            where TRaiseExecutorStrategy : class, global::Eldeza.EventBroker.IRaiseExecutorStrategy
        {
            // This constant fills the {MethodName} property of every log entry written for this
            // call, so the entries of one call can be matched by name.
            const string __methodName = "Eldeza.EventBroker.ConcurrentEventBroker.PrepareSubscriber";
            // The method takes no parameters, so nothing is appended and the "is called" entry
            // carries an empty Arguments value.
            var __arguments = new StringBuilder();
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // The timer starts after the entry is logged, so the measured time covers the inner
            // call and not the first log write.
            var __clock = Stopwatch.StartNew();
            try
            {
                var __result =
                    this.__item0.PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>();
                // The timer is stopped before the result is logged, so ElapsedTime excludes the
                // time spent writing that entry.
                __clock.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName, __result, __clock.ElapsedMilliseconds);
                return (Eldeza.EventBroker.ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy,
                    TRaiseExecutorStrategy>) __result;
            }
            catch (Exception __exception)
            {
                // The exception is logged, and then a bare throw rethrows the same exception
                // object, so callers see the wrapped broker's failure with its original stack
                // trace.
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Only the synchronous part of this call is timed and guarded. The Task is logged and
        /// returned without being awaited, so ElapsedTime ends when the task is handed back, and a
        /// fault raised later inside the task never reaches this catch.
        /// </summary>
        public global::System.Threading.Tasks.Task
            RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
                global::Eldeza.EventBroker.ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy,
                    TRaiseExecutorStrategy> subscriberHandle)
            where TEventArgs : global::System.EventArgs
            where TPublishStrategy : class, global::Eldeza.EventBroker.IPublishStrategy
            where TRaiseExecutorStrategy : class, global::Eldeza.EventBroker.IRaiseExecutorStrategy
        {
            const string __methodName = "Eldeza.EventBroker.ConcurrentEventBroker.RemoveSubscriberAsync";
            var __arguments = new StringBuilder();
            // Interpolation renders the handle through its ToString, and a null handle prints as
            // an empty value.
            __arguments.Append(
                $@"Eldeza.EventBroker.ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle = {subscriberHandle} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __clock = Stopwatch.StartNew();
            try
            {
                var __result =
                    this.__item0.RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy,
                        TRaiseExecutorStrategy>(subscriberHandle);
                __clock.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName, __result, __clock.ElapsedMilliseconds);
                return (global::System.Threading.Tasks.Task) __result;
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}

namespace Eldeza.EventBroker
{
    partial class CallLoggerForConcurrentEventBroker
    {
        public void Publish(Type targetType, EventArgs args)
        {
            const string __methodName = "Eldeza.EventBroker.ConcurrentEventBroker.Publish";
            var __arguments = new StringBuilder();
            // Both arguments are joined into a single Arguments string, each followed by a space.
            // For example, a Type argument prints as its full name, such as System.String.
            __arguments.Append($@"System.Type targetType = {targetType} ");
            __arguments.Append($@"System.EventArgs args = {args} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __clock = Stopwatch.StartNew();
            try
            {
                this.__item1.Publish(targetType, args);
                __clock.Stop();
                // Publish returns nothing, so this template carries no ReturnValue, unlike the
                // template used for PrepareSubscriber.
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,
                    __clock.ElapsedMilliseconds);
                return;
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}

namespace Eldeza.EventBroker
{
    partial class CallLoggerForConcurrentEventBroker
    {
        public void Publish(
            Type targetType, IReadOnlyList<EventArgs> argsList)
        {
            const string __methodName = "Eldeza.EventBroker.ConcurrentEventBroker.Publish";
            var __arguments = new StringBuilder();
            __arguments.Append($@"System.Type targetType = {targetType} ");
            // The list prints through its own ToString, which for List<T> is the type name rather
            // than the items.
            __arguments.Append($@"System.Collections.Generic.IReadOnlyList<System.EventArgs> argsList = {argsList} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __clock = Stopwatch.StartNew();
            try
            {
                this.__item1.Publish(targetType, argsList);
                __clock.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,
                    __clock.ElapsedMilliseconds);
                return;
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}

namespace Eldeza.EventBroker
{
    partial class CallLoggerForConcurrentEventBroker
    {
        /// <summary>
        /// Dispose goes through __item2 with the same logging, so an exception thrown by the
        /// wrapped Dispose is logged at warning level and rethrown.
        /// </summary>
        public void Dispose()
        {
            const string __methodName = "Eldeza.EventBroker.ConcurrentEventBroker.Dispose";
            var __arguments = new StringBuilder();
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __clock = Stopwatch.StartNew();
            try
            {
                this.__item2.Dispose();
                __clock.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName,
                    __clock.ElapsedMilliseconds);
                return;
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}

/*
 * Forwards Prepare to a wrapped subscription preparer. At debug level it logs the component type
 * before the call, and the returned list with the elapsed milliseconds after it. Any exception is
 * logged at warning level and rethrown unchanged. The constructor takes the interface directly, so
 * no cast can fail there, unlike the broker logger.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.EventBroker
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed partial class CallLoggerForConcurrentEventSubscriptionPreparer :
        IConcurrentEventSubscriptionPreparer
    {
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriptionPreparer __item0;

        internal CallLoggerForConcurrentEventSubscriptionPreparer(IConcurrentEventSubscriptionPreparer __value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = __value;
        }

        private readonly ILogger _logger;
    }
}

namespace Eldeza.EventBroker
{
    partial class CallLoggerForConcurrentEventSubscriptionPreparer
    {
        public IReadOnlyList<Eldeza.EventBroker.ISubscriberPreparation> Prepare(Type componentType)
        {
            const string __methodName = "Eldeza.EventBroker.ConcurrentEventSubscriptionPreparer.Prepare";
            var __arguments = new StringBuilder();
            // The component type is interpolated through Type.ToString, which gives its full name,
            // such as MyApp.OrderHandler.
            __arguments.Append($@"System.Type componentType = {componentType} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __clock = Stopwatch.StartNew();
            try
            {
                // The list returned by the inner preparer is logged and handed back as the same
                // object, so callers receive exactly what the wrapped preparer built.
                var __result = this.__item0.Prepare(componentType);
                __clock.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    __methodName, __result, __clock.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}

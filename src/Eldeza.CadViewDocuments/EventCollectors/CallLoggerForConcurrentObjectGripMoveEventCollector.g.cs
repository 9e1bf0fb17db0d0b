using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.Editor.Basic.Events.Griping;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.EventCollectors
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentObjectGripMoveEventCollector : global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.Editor.Basic.Events.Griping.GripSpaceObjectMovedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnUiIdleStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
    {
        internal CallLoggerForConcurrentObjectGripMoveEventCollector(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value);
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.Editor.Basic.Events.Griping.GripSpaceObjectMovedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnUiIdleStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        }

        public System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.Editor.Basic.Events.Griping.GripSpaceObjectMovedEventArgs> pack)
        {
            var sourceCodeReference = @"Eldeza.CadViewDocuments.EventCollectors.ConcurrentObjectGripMoveEventCollector.OnRaise";
            var methodArgumentsStringBuilder = new StringBuilder();
            methodArgumentsStringBuilder.Append($@"Eldeza.EventBroker.EventPack<Eldeza.Editor.Basic.Events.Griping.GripSpaceObjectMovedEventArgs> pack = {pack} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", sourceCodeReference, methodArgumentsStringBuilder.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item1.OnRaise(pack);
                stopWatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sourceCodeReference, returnValue, stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", sourceCodeReference, exception);
                throw;
            }
        }

        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.Editor.Basic.Events.Griping.GripSpaceObjectMovedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnUiIdleStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    }
}

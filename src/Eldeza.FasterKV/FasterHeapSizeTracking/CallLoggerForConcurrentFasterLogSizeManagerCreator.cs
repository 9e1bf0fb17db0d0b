/*
 * Wraps another creator of log size managers and logs each call to Create: the arguments at Debug
 * level before the call, the returned manager and elapsed milliseconds at Debug level after it,
 * and any exception at Warning level before rethrowing it. The wrapped creator and the logger are
 * set once by the constructor, so the wrapper keeps no other state between calls.
 */
using System.Diagnostics.CodeAnalysis;

[assembly: SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1602:Enumeration items should be documented", Justification = "Log EventId")]
[assembly: SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1649:File name should match first type name", Justification = "Logging")]

namespace Eldeza.FasterKV.FasterHeapSizeTracking
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.Interceptors;
    using Prisarix.Common.Guard;
    using Prisarix.Common.Logging;

#pragma warning disable CA1812 // Avoid uninstantiated internal classes
    /// <summary>
    /// The debugger does not stop inside this wrapper when stepping through code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentFasterLogSizeManagerCreator : IConcurrentFasterLogSizeManagerCreator
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
    {
        private readonly IConcurrentFasterLogSizeManagerCreator _value;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentFasterLogSizeManagerCreator(IConcurrentFasterLogSizeManagerCreator value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(value);
            ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            _value = value;
        }

        public IFasterLogSizeManager Create
            <TFasterKey, TFasterValue>(IFasterLogExtendedOperations logExtendedOperations, 
            IFasterLogEventsSubscriptionProvider<TFasterKey, TFasterValue> logEventsSubscriptionProvider, 
            IConcurrentHeapSizeTracker heapSizeTracker)
            where TFasterKey : class, IFasterKey
            where TFasterValue : class, IFasterValue
        {
            // The logged name is that of the wrapped implementation, not of this proxy, so log
            // entries read as calls to the inner creator.
            string methodName = "Eldeza.FasterKV.FasterHeapSizeTracking.ConcurrentFasterLogSizeManagerCreator.Create";
            var builder = new StringBuilder();

            // Each argument is rendered through string interpolation, which uses its ToString and
            // renders null as an empty string.
            builder.Append($"Eldeza.FasterKV.FasterHeapSizeTracking.IFasterLogExtendedOperations logExtendedOperations = {logExtendedOperations} ");
            builder.Append($"Eldeza.FasterKV.FasterHeapSizeTracking.IFasterLogEventsSubscriptionProvider<TFasterKey, TFasterValue> logEventsSubscriptionProvider = {logEventsSubscriptionProvider} ");
            builder.Append($"Eldeza.FasterKV.FasterHeapSizeTracking.IConcurrentHeapSizeTracker heapSizeTracker = {heapSizeTracker} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());

            // Timing starts after the argument text is built and logged, so the elapsed time
            // covers only the inner call.
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var result_ = _value.Create(logExtendedOperations, logEventsSubscriptionProvider, heapSizeTracker);

                stopWatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result_, stopWatch.ElapsedMilliseconds);

                return result_;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }
    }
}

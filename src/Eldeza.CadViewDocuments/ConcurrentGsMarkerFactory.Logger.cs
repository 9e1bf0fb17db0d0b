/*
 * Wraps an IConcurrentGsMarkerFactory so that each New call is logged and timed. The call is
 * logged at Debug before forwarding, and the returned marker and elapsed milliseconds are logged
 * at Debug after. Any exception is logged at Warning and then rethrown unchanged. The wrapper
 * keeps no state besides the wrapped factory and the logger.
 */
using System;
using System.Text;
using Eldeza.CadViewDocuments;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace  Eldeza.CadViewDocuments
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal  sealed class  CallLoggerForConcurrentGsMarkerFactory:global::Eldeza.CadViewDocuments.IConcurrentGsMarkerFactory
    {
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Both arguments are checked before either field is set, so a null factory or logger makes
        /// construction fail and no partly built wrapper can exist.
        /// </summary>
        internal CallLoggerForConcurrentGsMarkerFactory(global::Eldeza.CadViewDocuments.IConcurrentGsMarkerFactory __value, Prisarix.Common.Logging.ILogger logger)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        private readonly global::Eldeza.CadViewDocuments.IConcurrentGsMarkerFactory __item0;

        public global::Prisarix.CadInterop.Objects.Primitives.GsMarker New()
        {
            const string __MethodName = "Eldeza.CadViewDocuments.ConcurrentGsMarkerFactory.New";
            StringBuilder __arguments = new StringBuilder();
            // New takes no arguments, so the argument text logged here is always empty.
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __arguments.ToString());
            var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Prisarix.CadInterop.Objects.Primitives.GsMarker __result = __item0.New();
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __exception);
                // A bare throw keeps the original stack trace; the stopwatch is not stopped on
                // this path and no elapsed time is logged.
                throw;
            }
        }
    }
}

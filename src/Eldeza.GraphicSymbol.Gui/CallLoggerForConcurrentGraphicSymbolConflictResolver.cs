/*
 * Decorates a conflict resolver so that each SaveGraphicSymbolData call is logged. A debug line
 * with the data argument comes before the call, and a debug line with the returned data and
 * elapsed milliseconds comes after it. If the inner call throws, a warning is logged and the
 * exception is rethrown. The wrapped resolver does the actual work; this class adds only logging
 * and timing.
 */
using Eldeza.GraphicSymbol.EventArgs;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;
using System;
using System.Diagnostics;

namespace Eldeza.GraphicSymbol.Gui
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentGraphicSymbolConflictResolver : IConcurrentGraphicSymbolConflictResolver
    {
        private readonly IConcurrentGraphicSymbolConflictResolver __item0;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentGraphicSymbolConflictResolver(Eldeza.GraphicSymbol.Gui.IConcurrentGraphicSymbolConflictResolver __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public Eldeza.GraphicSymbol.GraphicSymbolData SaveGraphicSymbolData(Eldeza.GraphicSymbol.GraphicSymbolData data)
        {
            var __methodName = "Eldeza.GraphicSymbol.Gui.ConcurrentGraphicSymbolConflictResolver.SaveGraphicSymbolData";
            var __arguments = new System.Text.StringBuilder();
            // The argument is rendered through its own ToString, and a null argument appears as an
            // empty value rather than failing.
            __arguments.Append($"Eldeza.GraphicSymbol.GraphicSymbolData data = {data} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = Stopwatch.StartNew();

            try
            {
                var __returnValue = __item0.SaveGraphicSymbolData(data);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // A bare throw keeps the inner stack trace.
                throw;
            }
        }
    }
}

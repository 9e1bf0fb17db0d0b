/*
 * Wraps another IConcurrentIfcInstanceClassificationCache and forwards each call to it unchanged.
 * Around each call it logs a debug entry with the formatted arguments and a second one with the
 * result and the elapsed milliseconds. If the inner call throws, it logs a warning with the
 * exception and rethrows it, so callers see the same outcome as with the wrapped cache. The
 * wrapped instance and the logger are fixed in the constructor and are never null.
 */
using Eldeza.IfcMapping;
using Eldeza.ObjectsClassification;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using Guard;
using System.Text;
using System.Diagnostics;

namespace Eldeza.IfcStructureBuilding.IfcObjectInfo
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding bodies and go straight
    /// into the wrapped cache's code.
    /// </summary>
    [DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass()]
    internal sealed class CallLoggerForConcurrentIfcInstanceClassificationCache
        : IConcurrentIfcInstanceClassificationCache
    {
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentIfcInstanceClassificationCache(IConcurrentIfcInstanceClassificationCache __value, ILogger logger)
        {
            // Both arguments are required, so every forwarding method can use __item0 and _logger
            // without its own null checks.
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public Classification GetClassificationOrDefault(string objectType)
        {
            // The logged name is a fixed string, not taken from the runtime type of __item0, so
            // the log shows the same name whichever implementation is wrapped.
            string methodName__ = $"Eldeza.IfcStructureBuilding.IfcObjectInfo.ConcurrentIfcInstanceClassificationCache.GetClassificationOrDefault";
            StringBuilder stringBuilder__ = new StringBuilder();
            // Interpolation writes a null objectType as empty text, so the debug call itself never
            // fails on a null argument.
            stringBuilder__.Append($"string objectType = {objectType} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName__, stringBuilder__.ToString());
            // The stopwatch starts after the "is called" entry, so the measured time covers only
            // the inner call.
            Stopwatch stopwatch__ = Stopwatch.StartNew();

            try
            {
                var result__ = __item0.GetClassificationOrDefault(objectType);
                // It stops before the result is logged, so the logging cost is not counted in
                // ElapsedTime.
                stopwatch__.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName__, result__, stopwatch__.ElapsedMilliseconds);
                return result__;
            }
            catch (Exception exception__)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName__, exception__);
                // A bare throw rethrows the original exception with its stack trace, so the
                // wrapper changes nothing for callers except the warning entry.
                throw;
            }
        }

        public Discipline GetOrAddDiscipline(Classification classification)
        {
            string methodName__ = $"Eldeza.IfcStructureBuilding.IfcObjectInfo.ConcurrentIfcInstanceClassificationCache.GetOrAddDiscipline";
            StringBuilder stringBuilder__ = new StringBuilder();
            // The classification is logged through its own string formatting. Because this happens
            // before the call, the argument is recorded even when GetOrAddDiscipline later throws.
            stringBuilder__.Append($"Eldeza.ObjectsClassification.Classification classification = {classification} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName__, stringBuilder__.ToString());
            Stopwatch stopwatch__ = Stopwatch.StartNew();

            try
            {
                var result__ = __item0.GetOrAddDiscipline(classification);
                stopwatch__.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName__, result__, stopwatch__.ElapsedMilliseconds);
                return result__;
            }
            catch (Exception exception__)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName__, exception__);
                throw;
            }
        }
        /// <summary>
        /// This is the wrapped cache that receives every forwarded call. It is assigned once in the
        /// constructor.
        /// </summary>
        private readonly IConcurrentIfcInstanceClassificationCache __item0;
    }
}

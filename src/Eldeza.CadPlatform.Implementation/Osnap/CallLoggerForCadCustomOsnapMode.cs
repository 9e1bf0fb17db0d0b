/*
 * Logging decorator for an interop custom snap mode. Every property read goes through LogGetter,
 * which writes a debug entry, runs the wrapped getter and logs the result with the elapsed
 * milliseconds. A failing getter is logged as a warning and rethrown. Values are not cached, so
 * each read reaches the decorated mode again and produces its own pair of log entries.
 */
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Osnap
{
    #pragma warning disable
    
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForCadCustomOsnapMode : ICustomOsnapMode
    {
        private readonly ICustomOsnapMode _decorated;
        private readonly ILogger _logger;

        internal CallLoggerForCadCustomOsnapMode(ICustomOsnapMode __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;
            _decorated = __value;
        }

        /// <summary>
        /// Log entries name the CadCustomOsnapMode getter and not this decorator, so log output
        /// points at the wrapped implementation.
        /// </summary>
        public string Name =>
            LogGetter("Eldeza.CadPlatform.Implementation.Osnap.CadCustomOsnapMode.get_Name", () => _decorated.Name);

        public string Tooltip =>
            LogGetter("Eldeza.CadPlatform.Implementation.Osnap.CadCustomOsnapMode.get_Tooltip", () => _decorated.Tooltip);

        public ICustomOsnapInfo CustomOsnapInfo =>
            LogGetter("Eldeza.CadPlatform.Implementation.Osnap.CadCustomOsnapMode.get_CustomOsnapInfo", () => _decorated.CustomOsnapInfo);

        public IGlyph Glyph =>
            LogGetter("Eldeza.CadPlatform.Implementation.Osnap.CadCustomOsnapMode.get_Glyph", () => _decorated.Glyph);

        /// <summary>
        /// Getters take no arguments, so the Arguments slot is logged as an empty string. Elapsed
        /// time is logged only on success; on failure the warning carries just the exception.
        /// </summary>
        private T LogGetter<T>(string methodName, Func<T> getter)
        {
            _logger.Debug("{MethodName} is called {Arguments}", methodName, string.Empty);

            var stopwatch = Stopwatch.StartNew();

            try
            {
                var result = getter();

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}

/*
 * Wraps each of two CAD environment factories in a decorator that logs every Create call, times it
 * and records failures. Each call first logs a debug entry, then times only the inner Create with
 * a stopwatch and logs the elapsed milliseconds on success. On failure it logs a warning with the
 * exception and rethrows it. The argument and the return value are never formatted; the fixed
 * description text is logged in their place. Both classes have the same shape and hold only the
 * wrapped factory and the logger, which the constructor requires to be non-null.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentCadEnvironmentFactory : IConcurrentCadEnvironmentFactory
    {
        /// <summary>
        /// Logged instead of the real argument and result, so no ToString call is made on the CAD
        /// objects.
        /// </summary>
        private const string RefLikeDescription = "RefLike type without ToString() method";

        private readonly IConcurrentCadEnvironmentFactory _inner;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentCadEnvironmentFactory(IConcurrentCadEnvironmentFactory inner, ILogger logger)
        {
            ThrowIf.Argument.IsNull(inner);
            ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            _inner = inner;
        }

        public CadEnvironment Create(Prisarix.CadInterop.CadEnvironment cadEnvironment)
        {
            // The logged name is that of the wrapped implementation rather than this proxy, so log
            // entries read as if they came from the inner factory.
            const string methodName = "Eldeza.CadPlatform.Implementation.ConcurrentCadEnvironmentFactory.Create";

            var arguments = new StringBuilder()
                .Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = " + RefLikeDescription + " ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            // The stopwatch starts after the "is called" entry, so the logged time covers only the
            // inner Create and not the logging.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _inner.Create(cadEnvironment);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, RefLikeDescription, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // The failure path does not stop the stopwatch or log the elapsed time, and the
                // bare throw keeps the original exception and its stack trace for the caller.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Same logging decorator as the class above, applied to the extended factory; only the return
    /// type and the logged method name differ.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentExtendedCadEnvironmentFactory : IConcurrentExtendedCadEnvironmentFactory
    {
        private const string RefLikeDescription = "RefLike type without ToString() method";

        private readonly IConcurrentExtendedCadEnvironmentFactory _inner;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentExtendedCadEnvironmentFactory(IConcurrentExtendedCadEnvironmentFactory inner, ILogger logger)
        {
            ThrowIf.Argument.IsNull(inner);
            ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            _inner = inner;
        }

        public ExtendedCadEnvironment Create(Prisarix.CadInterop.CadEnvironment cadEnvironment)
        {
            const string methodName = "Eldeza.CadPlatform.Implementation.ConcurrentExtendedCadEnvironmentFactory.Create";

            var arguments = new StringBuilder()
                .Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = " + RefLikeDescription + " ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _inner.Create(cadEnvironment);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, RefLikeDescription, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}

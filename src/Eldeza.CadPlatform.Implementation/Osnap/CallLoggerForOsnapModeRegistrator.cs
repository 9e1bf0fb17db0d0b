/*
 * Logging decorator for the osnap mode registrator. Each public method builds a text description
 * of its arguments, then runs the real call through LogCall. LogCall logs the call at debug level,
 * times it with a stopwatch and logs completion with the elapsed milliseconds. On any exception it
 * logs a warning and rethrows. Both methods return nothing, so only the duration is reported.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.CadPlatform.Implementation.CadObjectInheritors;
using Eldeza.Interceptors;
using Prisarix.CadInterop.CustomOsnapMode;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Osnap
{
    #pragma warning disable
    
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForOsnapModeRegistrator : IOsnapModeRegistrator
    {
        private readonly IOsnapModeRegistrator _decorated;
        private readonly ILogger _logger;

        internal CallLoggerForOsnapModeRegistrator(IOsnapModeRegistrator __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;
            _decorated = __value;
        }

        public void RegisterOsnapModes(CustomOsnapManager osnapManager, CadRegistrationData registrationData)
        {
            // The manager is described by fixed text and not by its value. registrationData is
            // rendered through string interpolation, which uses its ToString and gives an empty
            // string for null.
            var arguments = new StringBuilder();
            arguments.Append("Prisarix.CadInterop.CustomOsnapMode.CustomOsnapManager osnapManager = RefLike type without ToString() method ");
            arguments.Append($"Eldeza.CadPlatform.Implementation.CadObjectInheritors.CadRegistrationData registrationData = {registrationData} ");

            // The logged name is OsnapModeRegistrator's method, so entries point at the decorated
            // implementation.
            LogCall("Eldeza.CadPlatform.Implementation.Osnap.OsnapModeRegistrator.RegisterOsnapModes", arguments.ToString(),
                () => _decorated.RegisterOsnapModes(osnapManager, registrationData));
        }

        public void DeregisterOsnapModes(CustomOsnapManager osnapManager)
        {
            var arguments = new StringBuilder();
            arguments.Append("Prisarix.CadInterop.CustomOsnapMode.CustomOsnapManager osnapManager = RefLike type without ToString() method ");

            LogCall("Eldeza.CadPlatform.Implementation.Osnap.OsnapModeRegistrator.DeregisterOsnapModes", arguments.ToString(),
                () => _decorated.DeregisterOsnapModes(osnapManager));
        }

        /// <summary>
        /// Nothing about elapsed time is logged on failure. The bare throw keeps the original stack
        /// trace, so the caller sees the same exception.
        /// </summary>
        private void LogCall(string methodName, string arguments, Action call)
        {
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);

            var stopwatch = Stopwatch.StartNew();

            try
            {
                call();

                stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}

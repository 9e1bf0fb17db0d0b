/*
 * Wraps an IOperationRevertRegistry and logs each call around delegating to it. It writes a debug
 * entry with the method name and arguments, then a debug exit with the return value and elapsed
 * milliseconds. If the call throws, it writes a warning with the exception and rethrows it
 * unchanged. It keeps no state besides the inner registry and logger, so the ordering rules for
 * tokens are entirely those of the inner registry.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
#nullable enable
namespace Eldeza.Collaboration.Core.Result
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForOperationRevertRegistry : IOperationRevertRegistry
    {
        private readonly IOperationRevertRegistry _inner;
        private readonly ILogger _logger;

        internal CallLoggerForOperationRevertRegistry(IOperationRevertRegistry inner, ILogger logger)
        {
            ThrowIf.Argument.IsNull(inner, nameof(inner));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _inner = inner;
        }

        public RevertToken RegisterNextOperation()
        {
            // The logged name is that of the wrapped OperationRevertRegistry rather than this
            // proxy, so entries read as if the registry itself were logging.
            var methodName = "Eldeza.Collaboration.Core.Result.OperationRevertRegistry.RegisterNextOperation";
            // The builder stays empty because the method takes no arguments.
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _inner.RegisterNextOperation();
                // The stopwatch stops before the exit log, so the elapsed time covers only the
                // inner call.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace, so callers still get the registry's
                // own exception.
                throw;
            }
        }

        public void DeregisterLastOperation(RevertToken token)
        {
            var methodName = "Eldeza.Collaboration.Core.Result.OperationRevertRegistry.DeregisterLastOperation";
            var arguments = new StringBuilder();
            // The token is written through string interpolation of the struct.
            arguments.Append($"Eldeza.Collaboration.Core.Result.RevertToken token = {token} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                // If the token is not on top of the inner stack, the InvalidOperationException
                // surfaces here, is logged as a warning and is passed on.
                _inner.DeregisterLastOperation(token);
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

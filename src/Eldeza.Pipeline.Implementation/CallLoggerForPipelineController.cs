/*
 * Wraps another IPipelineController and forwards each of its three calls to it unchanged, logging
 * around each call. Each method first logs its arguments at Debug level, then times only the inner
 * call with a Stopwatch. On success it logs the elapsed milliseconds at Debug level, along with
 * the return value where there is one. On an exception it logs a Warning with the exception and
 * rethrows it, so callers see the same failure. The class keeps no state besides the inner
 * controller and the logger, both set once in the constructor.
 */
using Eldeza.Interceptors;
using Eldeza.Pipeline.Building;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;

namespace Eldeza.Pipeline.Implementation
{
    [InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForPipelineController
     : IPipelineController
    {
        /// <summary>
        /// The inner controller that receives every forwarded call.
        /// </summary>
        private readonly IPipelineController __item0;
        readonly ILogger _logger;

        internal CallLoggerForPipelineController(
            IPipelineController __value,
            ILogger logger)
        {
            // Both dependencies are checked before either field is assigned.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public void NotifyExternalBlockChanged(IReadOnlyCollection<IRegistration> registrations)
        {
            // The logged name is the inner controller's method, not this wrapper's, so log entries
            // read as calls to that method.
            string __methodName = "Eldeza.Pipeline.Implementation.PipelineController.NotifyExternalBlockChanged";

            var __sb_args = new StringBuilder();
            // The collection goes through its ToString, so unless it overrides ToString the log
            // shows its type name rather than its items.
            __sb_args.Append($"System.Collections.Generic.IReadOnlyCollection<Eldeza.Pipeline.Building.IRegistration> registrations = {registrations} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb_args.ToString());

            // The stopwatch starts after the argument log, so the logged time covers only the
            // inner call.
            System.Diagnostics.Stopwatch __w = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.NotifyExternalBlockChanged(registrations);
                // Stopping before logging keeps the logging cost out of the reported time.
                __w.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __w.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                // The exception is passed as a structured argument rather than formatted into the
                // message; no elapsed time is logged on failure.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }

        public TBlock GetCalculationBlock<TBlock, TInput, TOutput>(IRegistration<TBlock, TInput, TOutput> registration) where TBlock : IConcurrentCalculationBlock<TInput, TOutput>
        {
            string __methodName = "Eldeza.Pipeline.Implementation.PipelineController.GetCalculationBlock";

            var __sb_args = new StringBuilder();
            __sb_args.Append($"Eldeza.Pipeline.Building.IRegistration<TBlock, TInput, TOutput> registration = {registration} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb_args.ToString());

            System.Diagnostics.Stopwatch __w = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The type arguments are inferred from the registration, so the wrapper returns
                // exactly the block type the inner controller returns.
                var __ret = __item0.GetCalculationBlock(registration);
                __w.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __ret, __w.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        public bool WaitIdle(TimeSpan timeout)
        {
            string __methodName = "Eldeza.Pipeline.Implementation.PipelineController.WaitIdle";

            var __sb_args = new StringBuilder();
            __sb_args.Append($"System.TimeSpan timeout = {timeout} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb_args.ToString());

            System.Diagnostics.Stopwatch __w = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The logged elapsed time includes any time the inner call spends waiting.
                var __ret = __item0.WaitIdle(timeout);
                __w.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __ret, __w.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }
}

/*
 * Decorates a world draw replacement factory with call logging and adds no behaviour of its own.
 * Each Create call logs its lifetime argument at debug level and times the inner call with a
 * stopwatch. On success it logs the returned object and the milliseconds taken. On failure it logs
 * a warning carrying the exception and rethrows it, so callers see exactly what the inner factory
 * produced.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Container;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewEntities.DrawReplacement
{
    [InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThrough()]
    internal sealed class CallLoggerForProductInstanceWorldDrawReplacementFactory : Eldeza.Container.IFactory<IProductInstanceDrawReplacement<Eldeza.CadViewEntities.IGiWorldDraw>>
    {
        private readonly Eldeza.Container.IFactory<IProductInstanceDrawReplacement<Eldeza.CadViewEntities.IGiWorldDraw>> __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForProductInstanceWorldDrawReplacementFactory(Eldeza.Container.IFactory<IProductInstanceDrawReplacement<Eldeza.CadViewEntities.IGiWorldDraw>> __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }

        public IProductInstanceDrawReplacement<Eldeza.CadViewEntities.IGiWorldDraw> Create(Eldeza.Container.ILifetime lifetime)
        {
            // A hard-coded name, pointing at the inner factory's Create rather than at this class.
            var methodName = "Eldeza.CadViewEntities.DrawReplacement.ProductInstanceWorldDrawReplacementFactory.Create";
            var argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Eldeza.Container.ILifetime lifetime = {lifetime} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.Create(lifetime);
                watch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception __eldezaEx)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __eldezaEx);
                // The bare throw rethrows the same exception object with its stack trace. The
                // stopwatch is left running, and its time is not reported on this path.
                throw;
            }
        }
    }
}

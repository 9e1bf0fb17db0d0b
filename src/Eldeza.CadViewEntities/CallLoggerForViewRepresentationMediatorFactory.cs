/*
 * Wraps another factory of view representation mediators and logs every Create call around
 * forwarding it. The arguments are written at debug level before the call. After a successful call
 * it logs the result and the elapsed milliseconds; if the call throws, it logs the exception as a
 * warning and rethrows it. The only state is the wrapped factory and the logger, both set once in
 * the constructor.
 */
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.Container;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadViewEntities
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this pass-through wrapper rather than into
    /// it.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForViewRepresentationMediatorFactory : IFactory<IViewRepresentation, ISceneGraphicsController, IViewRepresentationMediator>
    {
        /// <summary>
        /// The wrapped factory that does the real work; each Create call reaches it with the same
        /// three arguments.
        /// </summary>
        private readonly IFactory<IViewRepresentation, ISceneGraphicsController, IViewRepresentationMediator> __item0;
        private readonly ILogger _logger;
        /// <summary>
        /// Internal, so only this assembly can build the proxy; a null for either argument throws
        /// before any field is assigned.
        /// </summary>
        internal CallLoggerForViewRepresentationMediatorFactory(IFactory<IViewRepresentation, ISceneGraphicsController, IViewRepresentationMediator> __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, "__value");
            ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            this.__item0 = __value;
        }
        public IViewRepresentationMediator Create(ILifetime lifetime, IViewRepresentation argument1, ISceneGraphicsController argument2)
        {
            // A fixed string naming ViewRepresentationMediatorFactory, not this proxy, is logged
            // whatever implementation is wrapped.
            string methodName = "Eldeza.CadViewEntities.ViewRepresentationMediatorFactory.Create";
            StringBuilder arguments = new StringBuilder();
            // Each argument is rendered through string interpolation, so a null argument shows as
            // empty text after its equals sign.
            arguments.Append($"Eldeza.Container.ILifetime lifetime = {lifetime} ");
            arguments.Append($"Eldeza.CadViewEntities.IViewRepresentation argument1 = {argument1} ");
            arguments.Append($"Eldeza.CadViewEntities.GraphicDetailLevels.ISceneGraphicsController argument2 = {argument2} ");
            // The arguments go into the template as one preformatted string, so they form a single
            // logged property.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Timing starts after the entry log, so the cost of writing that log is not counted.
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                IViewRepresentationMediator methodResult = this.__item0.Create(lifetime, argument1, argument2);
                // Stopped before the return log, so the logging cost is excluded; on an exception
                // the stopwatch is never read.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, methodResult, stopwatch.ElapsedMilliseconds);
                return methodResult;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the wrapped factory's failure unchanged.
                throw;
            }
        }
    }
}

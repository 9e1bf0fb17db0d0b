/*
 * Logs each call to a concurrent temporary view representation mediator factory while forwarding
 * it to the wrapped instance. The generic type argument and the representation are written at
 * debug level before the call. Afterwards it logs either the returned mediator with the elapsed
 * milliseconds or, if the call throws, the exception as a warning before rethrowing it.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadViewEntities.TemporaryEntity
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTemporaryViewRepresentationMediatorFactory : IConcurrentTemporaryViewRepresentationMediatorFactory
    {
        /// <summary>
        /// Every Create call is forwarded to this instance with the same type argument.
        /// </summary>
        private readonly IConcurrentTemporaryViewRepresentationMediatorFactory __item0;
        private readonly ILogger _logger;
        /// <summary>
        /// Both arguments must be non-null; the check runs before any field is assigned.
        /// </summary>
        internal CallLoggerForConcurrentTemporaryViewRepresentationMediatorFactory(IConcurrentTemporaryViewRepresentationMediatorFactory __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, "__value");
            ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            this.__item0 = __value;
        }
        public ITemporaryViewRepresentationMediator<TRepresentation> Create<TRepresentation>(TRepresentation representation) where TRepresentation : class, ITemporaryViewRepresentation
        {
            string methodName = "Eldeza.CadViewEntities.TemporaryEntity.ConcurrentTemporaryViewRepresentationMediatorFactory.Create";
            StringBuilder arguments = new StringBuilder();
            // typeof(TRepresentation) logs the type argument chosen at the call site, which may be
            // a base of the runtime type shown by representation's own text.
            arguments.Append($"{typeof(TRepresentation)} representation = {representation} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // Forwarding with the same TRepresentation keeps the returned mediator's generic
                // type identical to the caller's.
                ITemporaryViewRepresentationMediator<TRepresentation> methodResult = this.__item0.Create(representation);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, methodResult, stopwatch.ElapsedMilliseconds);
                return methodResult;
            }
            catch (Exception exception)
            {
                // Failures are logged without the elapsed time; the stopwatch is left running and
                // discarded.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}

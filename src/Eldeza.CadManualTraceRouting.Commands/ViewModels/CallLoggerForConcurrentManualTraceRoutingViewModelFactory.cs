/*
 * Logging proxy around the manual trace routing view model factory. It forwards each Create call
 * to the wrapped factory and records that call. Before the call it logs the string form of every
 * argument at debug level. It then times the inner Create and logs the result with the elapsed
 * milliseconds. A failure is logged as a warning and rethrown.
 */
using System.Text;
using Eldeza.CadCommands;
using Eldeza.Container;
using Eldeza.Interceptors;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using Eldeza.Constructions.Commands;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentManualTraceRoutingViewModelFactory : IConcurrentManualTraceRoutingViewModelFactory
    {
        /// <summary>
        /// The wrapped factory does the real work, and this class adds nothing beyond logging.
        /// </summary>
        private readonly IConcurrentManualTraceRoutingViewModelFactory __item0;

        private readonly ILogger _logger;
        
        internal CallLoggerForConcurrentManualTraceRoutingViewModelFactory(IConcurrentManualTraceRoutingViewModelFactory __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }

        public global::Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel Create(global::Eldeza.Container.ILifetime lifetime, global::Eldeza.CadCommands.CadCommandEnvironmentProvider commandEnvironmentProvider, global::Eldeza.CadCommands.ProjectDocumentCommandParameters commandParameters, global::Eldeza.TraceRouting.DataCache.RouteTraceInfo routeTraceInfo, global::Eldeza.Constructions.Commands.ViewCurrentConstructionCandidates constructionCandidates)
        {
            // The logged name points at ConcurrentManualTraceRoutingViewModelFactory.Create rather
            // than at this proxy class.
            const string __methodName = "Eldeza.CadManualTraceRouting.Commands.ViewModels.ConcurrentManualTraceRoutingViewModelFactory.Create";
            System.Text.StringBuilder __argumentsBuilder = new StringBuilder();
            // Each argument appears through string interpolation, so a null argument shows as an
            // empty value.
            __argumentsBuilder.Append($"Eldeza.Container.ILifetime lifetime = {lifetime} ");
            __argumentsBuilder.Append($"Eldeza.CadCommands.CadCommandEnvironmentProvider commandEnvironmentProvider = {commandEnvironmentProvider} ");
            __argumentsBuilder.Append($"Eldeza.CadCommands.ProjectDocumentCommandParameters commandParameters = {commandParameters} ");
            __argumentsBuilder.Append($"Eldeza.TraceRouting.DataCache.RouteTraceInfo routeTraceInfo = {routeTraceInfo} ");
            __argumentsBuilder.Append($"Eldeza.Constructions.Commands.ViewCurrentConstructionCandidates constructionCandidates = {constructionCandidates} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                Eldeza.CadManualTraceRouting.Commands.ViewModels.IConcurrentManualTraceRoutingViewModel __result = __item0.Create(lifetime, commandEnvironmentProvider, commandParameters, routeTraceInfo, constructionCandidates);
                
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __failure)
            {
                // A bare throw rethrows the original exception with its stack trace intact. The
                // elapsed time is not logged on this path.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __failure);
                throw;
            }
        }
    }
}

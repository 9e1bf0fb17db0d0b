/*
 * Logging decorator that wraps another IConcurrentJointElementToTraceInserter and forwards both of
 * its methods unchanged. Each call first logs its input arguments at Debug level as one string,
 * then starts a stopwatch and delegates to the wrapped instance. After the call it logs the result
 * and the elapsed milliseconds. If the inner call throws, the exception is logged as a Warning and
 * rethrown. The out values are passed straight back to the caller and are never logged. The logger
 * and the wrapped instance are fixed at construction, and no other state is kept between calls.
 */
namespace Eldeza.ServerUtils.Trace
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.Cloning.Data;
    using Eldeza.Geometry.Axes;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.Connection;
    using Eldeza.ModelsRepository.Products;
    using Eldeza.ModelsRepository.Views;
    using Prisarix.Common.Guard;
    using Prisarix.Common.ValueObjects.Common;
    using Prisarix.Common.Logging;

    /// <summary>
    /// The DebuggerStepThrough attribute tells the debugger not to stop inside these forwarding
    /// methods when stepping.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentJointElementToTraceInserter : Eldeza.ServerUtils.Trace.IConcurrentJointElementToTraceInserter
    {
        
        /// <summary>
        /// The wrapped implementation that does the real work; every public method forwards to it
        /// with the same arguments.
        /// </summary>
        private readonly Eldeza.ServerUtils.Trace.IConcurrentJointElementToTraceInserter __item0;
        
        private readonly Prisarix.Common.Logging.ILogger _logger;
        
        /// <summary>
        /// Both null checks run before any field is assigned, so an instance never exists with a
        /// missing logger or inner object.
        /// </summary>
        internal CallLoggerForConcurrentJointElementToTraceInserter(Eldeza.ServerUtils.Trace.IConcurrentJointElementToTraceInserter __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            this.__item0 = __value;
        }
        
        public bool TryConnectTraceToConnectionPoint(Eldeza.ModelsRepository.Products.IProduct workProduct, Eldeza.ModelsRepository.Views.IProductView workView, Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters victimTraceConnectionPointParameters, Eldeza.ServerUtils.Trace.InsertedTraceWithUnappliedParameters insertedTraceParameters, Eldeza.ModelsRepository.BasicData.TraceAxisKind traceAxisKind, Prisarix.Common.ValueObjects.Common.Position3D insertedTraceAxisPosition, Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess, bool canRotateInsertedTrace, System.Collections.Generic.HashSet<Eldeza.ModelsRepository.DataProvider.ModelId> usedJointElements, out Eldeza.ServerUtils.Trace.InsertedAxialJointElement insertedJointElement)
        {
			// Fixed label used as the MethodName value in all three log entries of this method, so
			// entry, result and failure can be matched in the log.
			var __methodName = "Eldeza.ServerUtils.Trace.ConcurrentJointElementToTraceInserter.TryConnectTraceToConnectionPoint";
			var __stringBuilder = new StringBuilder();
			// Each argument is rendered through its ToString inside an interpolated string; a null
			// argument becomes empty text, so "workProduct = " with nothing after it means null.
			__stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct workProduct = {workProduct} ");
			__stringBuilder.Append($"Eldeza.ModelsRepository.Views.IProductView workView = {workView} ");
			__stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters victimTraceConnectionPointParameters = {victimTraceConnectionPointParameters} ");
			__stringBuilder.Append($"Eldeza.ServerUtils.Trace.InsertedTraceWithUnappliedParameters insertedTraceParameters = {insertedTraceParameters} ");
			__stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind traceAxisKind = {traceAxisKind} ");
			__stringBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D insertedTraceAxisPosition = {insertedTraceAxisPosition} ");
			__stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} ");
			__stringBuilder.Append($"bool canRotateInsertedTrace = {canRotateInsertedTrace} ");
			// HashSet does not override ToString, so this entry shows only the collection's type
			// name and not the model ids it holds.
			__stringBuilder.Append($"System.Collections.Generic.HashSet<Eldeza.ModelsRepository.DataProvider.ModelId>? usedJointElements = {usedJointElements} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
			// The stopwatch starts after the entry log, so the time reported covers the inner call
			// alone.
			var __stopwatch = Stopwatch.StartNew();

			try
			{
				// The out parameter is assigned directly by the inner call, so the caller receives
				// exactly what the wrapped implementation produced.
				var __result = __item0.TryConnectTraceToConnectionPoint(workProduct, workView, victimTraceConnectionPointParameters, insertedTraceParameters, traceAxisKind, insertedTraceAxisPosition, writeAccess, canRotateInsertedTrace, usedJointElements, out insertedJointElement);
				__stopwatch.Stop();
				// ElapsedMilliseconds is a whole number that drops the fraction, so a call lasting
				// 2.9 ms is logged as 2.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __exception)
			{
				// On failure no elapsed time is logged, only the method label and the exception.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				// A bare throw rethrows the same exception with its original stack trace, so
				// callers see the failure exactly as if there were no wrapper.
				throw;
			}
        }
        
        public bool TryGetJointElementsForTraceToConnectionPoint(Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess, Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters victimTraceConnectionPointParameters, Eldeza.ModelsRepository.Products.IReadOnlyProductInstance insertedTrace, Eldeza.ModelsRepository.BasicData.TraceAxisKind traceAxisKind, Prisarix.Common.ValueObjects.Common.Position3D insertedTraceAxisPosition, bool fixedTraceOrientation, bool canJointElementLongerThanInsertedTrace, out System.Collections.Generic.IReadOnlyList<Eldeza.Geometry.Axes.AxialJointElement> insertedJointElements)
        {
			// Same pattern as the method above, with its own label; the out list of joint elements
			// is not logged, only the bool result.
			var __methodName = "Eldeza.ServerUtils.Trace.ConcurrentJointElementToTraceInserter.TryGetJointElementsForTraceToConnectionPoint";
			var __stringBuilder = new StringBuilder();
			__stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
			__stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters victimTraceConnectionPointParameters = {victimTraceConnectionPointParameters} ");
			__stringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance insertedTrace = {insertedTrace} ");
			__stringBuilder.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind traceAxisKind = {traceAxisKind} ");
			__stringBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D insertedTraceAxisPosition = {insertedTraceAxisPosition} ");
			__stringBuilder.Append($"bool fixedTraceOrientation = {fixedTraceOrientation} ");
			__stringBuilder.Append($"bool canJointElementLongerThanInsertedTrace = {canJointElementLongerThanInsertedTrace} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
			var __stopwatch = Stopwatch.StartNew();

			try
			{
				var __result = __item0.TryGetJointElementsForTraceToConnectionPoint(readAccess, victimTraceConnectionPointParameters, insertedTrace, traceAxisKind, insertedTraceAxisPosition, fixedTraceOrientation, canJointElementLongerThanInsertedTrace, out insertedJointElements);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
        }
    }
}

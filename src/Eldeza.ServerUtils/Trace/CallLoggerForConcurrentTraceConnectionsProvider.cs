/*
 * Logs the three queries of a wrapped trace connections provider. CanConnectDirectly,
 * TrySelectJointElement and GetFeasibleJointElements each build an argument string, log it at
 * Debug level, and forward the same arguments to the wrapped provider. Each then logs its result
 * with elapsed whole milliseconds and returns it unchanged. The methods share only the wrapped
 * provider and logger, so they can be called in any order. An exception from any of them is logged
 * at Warning level and rethrown.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTraceConnectionsProvider : IConcurrentTraceConnectionsProvider
    {
        /// <summary>
        /// The wrapped provider that all three methods forward to.
        /// </summary>
        private readonly IConcurrentTraceConnectionsProvider __item0;

        private readonly ILogger _logger;

        internal CallLoggerForConcurrentTraceConnectionsProvider(IConcurrentTraceConnectionsProvider __value, ILogger logger)
        {
            // Both dependencies pass the argument guard before either field is assigned.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = __value;
        }

        /// <summary>
        /// Returns the wrapped provider's answer unchanged; the five inputs are only logged and
        /// passed on.
        /// </summary>
        public bool CanConnectDirectly(ConnectionForJointElement victimConnectionPoint, TraceGeometry traceGeometry, TraceAxisKind traceAxisKind, Position3D traceAxisPosition, bool canRotateTrace)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentTraceConnectionsProvider.{nameof(CanConnectDirectly)}";

            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement {nameof(victimConnectionPoint)} = {victimConnectionPoint} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.TraceGeometry {nameof(traceGeometry)} = {traceGeometry} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind {nameof(traceAxisKind)} = {traceAxisKind} ");
            __arguments.Append($"Prisarix.Common.ValueObjects.Common.Position3D {nameof(traceAxisPosition)} = {traceAxisPosition} ");
            // A bool interpolates with its ToString, so with canRotateTrace true this fragment
            // reads "bool canRotateTrace = True ".
            __arguments.Append($"bool {nameof(canRotateTrace)} = {canRotateTrace} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            var __stopWatch = Stopwatch.StartNew();

            try
            {
                // The arguments are forwarded in the same order they were logged.
                var __returnValue = __item0.CanConnectDirectly(victimConnectionPoint, traceGeometry, traceAxisKind, traceAxisPosition, canRotateTrace);

                __stopWatch.Stop();
                _logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operation, __returnValue, __stopWatch.ElapsedMilliseconds);

                return __returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __operation, __ex);
                throw;
            }
        }

        /// <summary>
        /// The out placement is assigned by the wrapped call and reaches the caller without being
        /// inspected or logged here.
        /// </summary>
        public bool TrySelectJointElement(IRepositoryReadAccess readAccess, ConnectionForJointElement victimConnectionPoint, TraceGeometry traceGeometry, TraceAxisKind traceAxisKind, Position3D traceAxisPosition, JointElementProductsWhitelist jointElementProductsWhitelist, bool canRotateTrace, out JointElementPlacement selectedJointElement)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentTraceConnectionsProvider.{nameof(TrySelectJointElement)}";

            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess {nameof(readAccess)} = {readAccess} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement {nameof(victimConnectionPoint)} = {victimConnectionPoint} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.TraceGeometry {nameof(traceGeometry)} = {traceGeometry} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind {nameof(traceAxisKind)} = {traceAxisKind} ");
            __arguments.Append($"Prisarix.Common.ValueObjects.Common.Position3D {nameof(traceAxisPosition)} = {traceAxisPosition} ");
            // The whitelist is logged through its ToString; this argument is the one that
            // TrySelectJointElement takes and the other two methods do not.
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.JointElementProductsWhitelist {nameof(jointElementProductsWhitelist)} = {jointElementProductsWhitelist} ");
            __arguments.Append($"bool {nameof(canRotateTrace)} = {canRotateTrace} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            var __stopWatch = Stopwatch.StartNew();

            try
            {
                // All seven inputs and the out placement are passed straight through.
                var __returnValue = __item0.TrySelectJointElement(readAccess, victimConnectionPoint, traceGeometry, traceAxisKind, traceAxisPosition, jointElementProductsWhitelist, canRotateTrace, out selectedJointElement);

                __stopWatch.Stop();
                // Only the bool is logged; the selected placement does not appear in this message.
                _logger.Debug<string, bool, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operation, __returnValue, __stopWatch.ElapsedMilliseconds);

                return __returnValue;
            }
            catch (Exception __ex)
            {
                // When the wrapped call throws, the exception propagates after logging and the
                // caller never reads the out placement.
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __operation, __ex);
                throw;
            }
        }

        /// <summary>
        /// Takes the same inputs as CanConnectDirectly plus read access, and returns the wrapped
        /// provider's list without filtering it.
        /// </summary>
        public ConstantList<JointElementPlacement> GetFeasibleJointElements(IRepositoryReadAccess readAccess, ConnectionForJointElement victimConnectionPoint, TraceGeometry traceGeometry, TraceAxisKind traceAxisKind, Position3D traceAxisPosition, bool canRotateTrace)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentTraceConnectionsProvider.{nameof(GetFeasibleJointElements)}";

            var __arguments = new StringBuilder();

            __arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess {nameof(readAccess)} = {readAccess} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.ConnectionForJointElement {nameof(victimConnectionPoint)} = {victimConnectionPoint} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.TraceGeometry {nameof(traceGeometry)} = {traceGeometry} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.TraceAxisKind {nameof(traceAxisKind)} = {traceAxisKind} ");
            __arguments.Append($"Prisarix.Common.ValueObjects.Common.Position3D {nameof(traceAxisPosition)} = {traceAxisPosition} ");
            // Six fragments, each ending in a space, form the Arguments text in parameter order.
            __arguments.Append($"bool {nameof(canRotateTrace)} = {canRotateTrace} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            var __stopWatch = Stopwatch.StartNew();

            try
            {
                // The wrapped provider builds the list; this wrapper neither copies nor changes it
                // before returning.
                var __returnValue = __item0.GetFeasibleJointElements(readAccess, victimConnectionPoint, traceGeometry, traceAxisKind, traceAxisPosition, canRotateTrace);

                __stopWatch.Stop();
                // The list goes to the logger as a typed argument, so its rendering depends on the
                // logger and the list type.
                _logger.Debug<string, ConstantList<JointElementPlacement>, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operation, __returnValue, __stopWatch.ElapsedMilliseconds);

                return __returnValue;
            }
            catch (Exception __ex)
            {
                // Logged at Warning level with the same template as the other two methods, then
                // rethrown with the original stack trace.
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __operation, __ex);
                throw;
            }
        }
    }
}

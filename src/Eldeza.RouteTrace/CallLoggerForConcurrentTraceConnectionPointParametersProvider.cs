/*
 * Logs and times calls to an IConcurrentTraceConnectionPointParametersProvider, forwarding each
 * one to the wrapped instance and returning its answer unchanged; failures are logged at Warning
 * level and rethrown.
 */
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

using System;
using System.Diagnostics;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTraceConnectionPointParametersProvider : IConcurrentTraceConnectionPointParametersProvider
{
	private readonly IConcurrentTraceConnectionPointParametersProvider _item0;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentTraceConnectionPointParametersProvider(IConcurrentTraceConnectionPointParametersProvider value, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value);
		Guard.ThrowIf.Argument.IsNull(logger);

		_logger = logger;
		_item0 = value;
	}

	/// <summary>
	/// The out value is passed straight through from the wrapped call; per MaybeNullWhen(false), it
	/// may be null whenever false is returned.
	/// </summary>
	public bool TryGetConnectionPointForProductInstance(IRepositoryReadAccess readAccess, ProductInstanceId productInstanceId, Position3D targetPosition, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters result)
	{
		const string memberName = "Eldeza.RouteTrace.ConcurrentTraceConnectionPointParametersProvider.TryGetConnectionPointForProductInstance";
		var args = new System.Text.StringBuilder();
		args.Append("Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = " + readAccess + " ");
		args.Append("Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = " + productInstanceId + " ");
		args.Append("Prisarix.Common.ValueObjects.Common.Position3D targetPosition = " + targetPosition + " ");
		_logger.Debug("{MethodName} is called {Arguments}", memberName, args.ToString());
		var callTimer = Stopwatch.StartNew();
		try
		{
			// Named trace_result so that it does not clash with the out parameter result.
			var trace_result = _item0.TryGetConnectionPointForProductInstance(readAccess, productInstanceId, targetPosition, out result);
			callTimer.Stop();
			// Only the bool is logged; the connection point parameters written to result do not
			// appear in the log.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberName, trace_result, callTimer.ElapsedMilliseconds);
			return trace_result;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", memberName, ex);
			throw;
		}
	}
}

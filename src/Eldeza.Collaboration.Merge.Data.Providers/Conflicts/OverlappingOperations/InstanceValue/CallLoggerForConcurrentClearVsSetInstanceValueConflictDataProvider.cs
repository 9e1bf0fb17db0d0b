/*
 * Wraps another provider of ClearVsSetInstanceValueConflict data and logs each GetData call made
 * through it. The constructor takes the wrapped object as an untyped value plus a logger, and
 * keeps typed casts of that value. GetData writes a Debug entry with the formatted arguments and
 * times the delegated call. It then logs the result with elapsed milliseconds at Debug, or logs
 * the exception at Warning and rethrows it, so the result and the exception pass through
 * unchanged.
 */
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.InstanceValue;

/// <summary>
/// Предоставитель данных об одновременном SetInstanceValueOperation'е и ClearInstanceValueOperation'е.
/// </summary>
[Interceptors.InterceptorProxyClass, DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentClearVsSetInstanceValueConflictDataProvider :
	IConcurrentSpecificMergeConflictDataProvider<
		ClearVsSetInstanceValueConflict,
		ClearVsSetInstanceValueConflictData>
{
	private readonly IConcurrentSpecificMergeConflictDataProvider __item0;
	private readonly IConcurrentSpecificMergeConflictDataProvider<ClearVsSetInstanceValueConflict,ClearVsSetInstanceValueConflictData> __item1;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentClearVsSetInstanceValueConflictDataProvider(
		object __value,
		ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull<object>(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof(logger));
		_logger = logger;
		// __value must implement both provider interfaces; if it lacks either one, the cast throws
		// InvalidCastException and no proxy is built.
		__item0 = (IConcurrentSpecificMergeConflictDataProvider)__value;
		__item1 = (IConcurrentSpecificMergeConflictDataProvider<ClearVsSetInstanceValueConflict,ClearVsSetInstanceValueConflictData>)__value;
	}

	public ClearVsSetInstanceValueConflictData GetData(IMergeRepositoryReadAccess readAccess, ClearVsSetInstanceValueConflict conflict)
	{
		// The logged name is the wrapped provider's method, so entries read as if
		// ConcurrentClearVsSetInstanceValueConflictDataProvider.GetData were logging itself.
		const string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.InstanceValue.ConcurrentClearVsSetInstanceValueConflictDataProvider.GetData";
		var stringBuilder = new StringBuilder();
		// Interpolation formats each argument with its ToString, and a null argument appears as
		// empty text. This formatting runs outside the try block, so a ToString that throws is not
		// logged as a Warning.
		stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
		stringBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue.ClearVsSetInstanceValueConflict conflict = {conflict} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = __item1.GetData(readAccess, conflict);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				methodName,
				__result,
				stopwatch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}",
				methodName,
				__exception);
			throw;
		}
	}
}

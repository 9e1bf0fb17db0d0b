/*
 * Logs calls to a wrapped provider of SetClearVsSetInstanceValueConflict data without changing
 * what it returns or throws. Construction casts one untyped object to the two provider interfaces
 * and stores a logger. Each GetData call logs the argument text at Debug and delegates through the
 * typed cast. It then logs either the returned data with its duration or, at Warning, the
 * exception, which is rethrown.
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
internal sealed class CallLoggerForConcurrentSetClearVsSetInstanceValueConflictDataProvider :
	IConcurrentSpecificMergeConflictDataProvider<
		SetClearVsSetInstanceValueConflict,
		SetClearVsSetInstanceValueConflictData>
{
	private readonly IConcurrentSpecificMergeConflictDataProvider __item0;
	private readonly IConcurrentSpecificMergeConflictDataProvider<SetClearVsSetInstanceValueConflict,SetClearVsSetInstanceValueConflictData> __item1;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentSetClearVsSetInstanceValueConflictDataProvider(
		object __value,
		ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull<object>(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof(logger));
		_logger = logger;
		__item0 = (IConcurrentSpecificMergeConflictDataProvider)__value;
		__item1 = (IConcurrentSpecificMergeConflictDataProvider<SetClearVsSetInstanceValueConflict,SetClearVsSetInstanceValueConflictData>)__value;
	}

	public SetClearVsSetInstanceValueConflictData GetData(
		IMergeRepositoryReadAccess readAccess,
		SetClearVsSetInstanceValueConflict conflict)
	{
		// Names the inner ConcurrentSetClearVsSetInstanceValueConflictDataProvider rather than
		// this proxy, so the call appears under that provider's name in the log.
		const string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.InstanceValue.ConcurrentSetClearVsSetInstanceValueConflictDataProvider.GetData";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
		stringBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.InstanceValue.SetClearVsSetInstanceValueConflict conflict = {conflict} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			// The stopwatch covers only this delegated call: it starts after the entry log and
			// stops before the result log, so log writing is excluded. ElapsedMilliseconds
			// truncates, so a 0.9 ms call logs 0.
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
			// A bare throw rethrows the same exception with its original stack trace, so callers
			// see the inner provider's failure as if no proxy were there.
			throw;
		}
	}
}

/*
 * Logs each GetData call made to a wrapped provider of SetVsSetReferenceIdConflict data and passes
 * its result or exception through unchanged. The constructor casts one untyped object to the typed
 * provider interface used for delegation and stores a logger. GetData writes the arguments at
 * Debug and times the delegated call. It then logs the result with elapsed milliseconds at Debug,
 * or logs the exception at Warning and rethrows it with throw, so its stack trace is kept.
 */
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Reference;
using Eldeza.Collaboration.Merge.Data.Providers.Ops;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.Reference;

/// <summary>
/// Предоставитель данных об одновременном SetReferenceIdOperation'е на SetReferenceIdOperation.
/// </summary>
[Interceptors.InterceptorProxyClass, DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentSetVsSetReferenceIdConflictDataProvider :
	IConcurrentSpecificMergeConflictDataProvider<
		SetVsSetReferenceIdConflict,
		SetVsSetReferenceIdConflictData>
{
	private readonly IConcurrentSpecificMergeConflictDataProvider __item0;
	private readonly IConcurrentSpecificMergeConflictDataProvider<SetVsSetReferenceIdConflict,SetVsSetReferenceIdConflictData> __item1;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentSetVsSetReferenceIdConflictDataProvider(
		object __value,
		ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull<object>(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, nameof(logger));
		_logger = logger;
		__item0 = (IConcurrentSpecificMergeConflictDataProvider)__value;
		// If __value does not implement this interface, the cast throws InvalidCastException
		// during construction.
		__item1 = (IConcurrentSpecificMergeConflictDataProvider<SetVsSetReferenceIdConflict,SetVsSetReferenceIdConflictData>)__value;
	}

	public SetVsSetReferenceIdConflictData GetData(IMergeRepositoryReadAccess readAccess, SetVsSetReferenceIdConflict conflict)
	{
		// The constant names ConcurrentSetVsSetReferenceIdConflictDataProvider.GetData, so entries
		// are filed under the wrapped provider, not this proxy.
		const string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.OverlappingOperations.Reference.ConcurrentSetVsSetReferenceIdConflictDataProvider.GetData";
		var stringBuilder = new StringBuilder();
		stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
		stringBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations.Reference.SetVsSetReferenceIdConflict conflict = {conflict} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			var __result = __item1.GetData(readAccess, conflict);
			// Stopping the stopwatch before the log call keeps logging time out of the reported
			// figure; the failure path does not log a duration.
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

/*
 * Logs each GetData call made on the removed-used view conflict provider it wraps, without
 * changing the call. A debug line with both arguments goes out first. Then comes either a debug
 * line with the returned data and elapsed milliseconds, or a warning with the exception, which is
 * rethrown. The constructor receives the wrapped provider as an object and casts it to the
 * provider interfaces.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.View;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;

// ReSharper disable once CheckNamespace
namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.View
{
	[DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	sealed class CallLoggerForConcurrentRemovedUsedViewConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<RemovedUsedViewConflict, RemovedUsedViewConflictData>
	{
		internal CallLoggerForConcurrentRemovedUsedViewConflictDataProvider(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			// Casting null would succeed silently, so the guard is what rejects a null wrapped
			// object.
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			_innerProvider = (IConcurrentSpecificMergeConflictDataProvider)__value;
			_typedInnerProvider = (IConcurrentSpecificMergeConflictDataProvider<RemovedUsedViewConflict, RemovedUsedViewConflictData>)__value;
		}

		public RemovedUsedViewConflictData GetData(IMergeRepositoryReadAccess readAccess, RemovedUsedViewConflict conflict)
		{
			var methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.View.ConcurrentRemovedUsedViewConflictDataProvider.GetData";

			var argumentsBuilder = new StringBuilder();
			argumentsBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess {nameof(readAccess)} = {readAccess} ");
			argumentsBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.View.RemovedUsedViewConflict {nameof(conflict)} = {conflict} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
			// Started after the argument string is built and logged, so only the forwarded call is
			// timed.
			var stopwatch = Stopwatch.StartNew();

			try
			{
				var returnValue = _typedInnerProvider.GetData(readAccess, conflict);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception exception)
			{
				// Logged as a warning, then rethrown with a bare throw so the caller gets the
				// original exception and stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		private readonly IConcurrentSpecificMergeConflictDataProvider _innerProvider;
		private readonly IConcurrentSpecificMergeConflictDataProvider<RemovedUsedViewConflict, RemovedUsedViewConflictData> _typedInnerProvider;
		private readonly ILogger _logger;
	}
}

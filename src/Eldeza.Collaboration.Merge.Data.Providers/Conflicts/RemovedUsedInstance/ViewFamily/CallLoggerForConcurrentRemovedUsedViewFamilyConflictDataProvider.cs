/*
 * Decorates the removed-used view family conflict provider with call logging. GetData builds a
 * text of both arguments, logs it at debug level, and times the forwarded call with a stopwatch.
 * It then logs either the result with the milliseconds taken or, at warning level, the exception,
 * which it rethrows. Nothing is cached, so each call reaches the wrapped provider.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ViewFamily;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;

// ReSharper disable once CheckNamespace
namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.ViewFamily
{
	[DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	sealed class CallLoggerForConcurrentRemovedUsedViewFamilyConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<RemovedUsedViewFamilyConflict, RemovedUsedViewFamilyConflictData>
	{
		internal CallLoggerForConcurrentRemovedUsedViewFamilyConflictDataProvider(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			_innerProvider = (IConcurrentSpecificMergeConflictDataProvider)__value;
			// GetData calls through this typed cast. If the object does not implement this generic
			// interface, construction throws InvalidCastException.
			_typedInnerProvider = (IConcurrentSpecificMergeConflictDataProvider<RemovedUsedViewFamilyConflict, RemovedUsedViewFamilyConflictData>)__value;
		}

		public RemovedUsedViewFamilyConflictData GetData(IMergeRepositoryReadAccess readAccess, RemovedUsedViewFamilyConflict conflict)
		{
			var methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.ViewFamily.ConcurrentRemovedUsedViewFamilyConflictDataProvider.GetData";

			var argumentsBuilder = new StringBuilder();
			argumentsBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess {nameof(readAccess)} = {readAccess} ");
			argumentsBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ViewFamily.RemovedUsedViewFamilyConflict {nameof(conflict)} = {conflict} ");
			// The argument text is built on every call, before the logger is asked to write it.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
			var stopwatch = Stopwatch.StartNew();

			try
			{
				// Any exception from the wrapped provider reaches the catch below, including its
				// own null-argument checks.
				var returnValue = _typedInnerProvider.GetData(readAccess, conflict);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
				return returnValue;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		private readonly IConcurrentSpecificMergeConflictDataProvider _innerProvider;
		private readonly IConcurrentSpecificMergeConflictDataProvider<RemovedUsedViewFamilyConflict, RemovedUsedViewFamilyConflictData> _typedInnerProvider;
		private readonly ILogger _logger;
	}
}

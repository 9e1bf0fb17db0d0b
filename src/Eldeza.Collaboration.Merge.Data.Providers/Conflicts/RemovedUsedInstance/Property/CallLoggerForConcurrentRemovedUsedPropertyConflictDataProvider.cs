/*
 * Logging decorator for the removed-used property conflict provider. It records the call and its
 * arguments at debug level, times the forwarded GetData call, and logs the result with the elapsed
 * time. On failure it logs a warning and lets the same exception propagate. Callers see the
 * wrapped provider's results and exceptions unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.Property;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;

// ReSharper disable once CheckNamespace
namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.Property
{
	[DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	sealed class CallLoggerForConcurrentRemovedUsedPropertyConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<RemovedUsedPropertyConflict, RemovedUsedPropertyConflictData>
	{
		internal CallLoggerForConcurrentRemovedUsedPropertyConflictDataProvider(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			_innerProvider = (IConcurrentSpecificMergeConflictDataProvider)__value;
			// Casting from object to an interface throws InvalidCastException when the object does
			// not implement it, so a wrongly built wrapper fails here.
			_typedInnerProvider = (IConcurrentSpecificMergeConflictDataProvider<RemovedUsedPropertyConflict, RemovedUsedPropertyConflictData>)__value;
		}

		public RemovedUsedPropertyConflictData GetData(IMergeRepositoryReadAccess readAccess, RemovedUsedPropertyConflict conflict)
		{
			// The logged name belongs to the wrapped provider's method, so the log entries read as
			// if that provider had logged the call itself.
			var methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.Property.ConcurrentRemovedUsedPropertyConflictDataProvider.GetData";

			var argumentsBuilder = new StringBuilder();
			// Arguments are rendered by interpolation, which uses each value's ToString and writes
			// nothing for null.
			argumentsBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess {nameof(readAccess)} = {readAccess} ");
			argumentsBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.Property.RemovedUsedPropertyConflict {nameof(conflict)} = {conflict} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
			var stopwatch = Stopwatch.StartNew();

			try
			{
				var returnValue = _typedInnerProvider.GetData(readAccess, conflict);
				stopwatch.Stop();
				// ElapsedMilliseconds is read after Stop, so the logged value is fixed. Failed
				// calls log no time.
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
		private readonly IConcurrentSpecificMergeConflictDataProvider<RemovedUsedPropertyConflict, RemovedUsedPropertyConflictData> _typedInnerProvider;
		private readonly ILogger _logger;
	}
}

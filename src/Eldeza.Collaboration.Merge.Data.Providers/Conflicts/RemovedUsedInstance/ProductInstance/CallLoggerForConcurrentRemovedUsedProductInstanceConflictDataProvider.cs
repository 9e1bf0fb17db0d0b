/*
 * Wraps another provider of the same conflict type and logs each GetData call. Before the call it
 * writes a debug entry with the arguments. Afterwards it writes either a debug entry with the
 * result and elapsed milliseconds, or a warning with the exception before rethrowing it. The
 * wrapped object arrives as a plain object and is cast once in the constructor, and GetData
 * forwards to the typed view of it.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductInstance;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;

// ReSharper disable once CheckNamespace
namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.ProductInstance
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over this wrapper's code when stepping into
	/// GetData.
	/// </summary>
	[DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	sealed class CallLoggerForConcurrentRemovedUsedProductInstanceConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<RemovedUsedProductInstanceConflict, RemovedUsedProductInstanceConflictData>
	{
		internal CallLoggerForConcurrentRemovedUsedProductInstanceConflictDataProvider(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			_innerProvider = (IConcurrentSpecificMergeConflictDataProvider)__value;
			// Casting an object to an interface throws InvalidCastException when the object lacks
			// it, so a mismatched object fails at construction rather than on the first call.
			_typedInnerProvider = (IConcurrentSpecificMergeConflictDataProvider<RemovedUsedProductInstanceConflict, RemovedUsedProductInstanceConflictData>)__value;
		}

		public RemovedUsedProductInstanceConflictData GetData(IMergeRepositoryReadAccess readAccess, RemovedUsedProductInstanceConflict conflict)
		{
			var methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.RemovedUsedInstance.ProductInstance.ConcurrentRemovedUsedProductInstanceConflictDataProvider.GetData";

			var argumentsBuilder = new StringBuilder();
			argumentsBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess {nameof(readAccess)} = {readAccess} ");
			argumentsBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.RemovedUsedInstance.ProductInstance.RemovedUsedProductInstanceConflict {nameof(conflict)} = {conflict} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
			// The timer starts after the arguments are logged, so the reported milliseconds cover
			// only the inner call.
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
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				// A bare throw keeps the original exception and its stack trace for the caller.
				throw;
			}
		}

		private readonly IConcurrentSpecificMergeConflictDataProvider _innerProvider;
		private readonly IConcurrentSpecificMergeConflictDataProvider<RemovedUsedProductInstanceConflict, RemovedUsedProductInstanceConflictData> _typedInnerProvider;
		private readonly ILogger _logger;
	}
}

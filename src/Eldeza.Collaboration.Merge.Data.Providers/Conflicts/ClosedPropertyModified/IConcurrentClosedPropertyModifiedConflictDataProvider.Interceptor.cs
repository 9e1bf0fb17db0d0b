/*
 * Wraps a closed-property-modified conflict data provider with call logging. GetData first logs
 * the method name and the argument values at debug level, then forwards to the wrapped object. It
 * then logs the result and the elapsed milliseconds, or it logs a warning and rethrows when the
 * call fails. The wrapped object arrives as object and is cast to both provider interfaces in the
 * constructor.
 */
using System;
using Eldeza.Collaboration.Merge.Data.Conflicts.ClosedPropertyModified;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.ClosedPropertyModified
{
	/// <summary>
	/// The debugger steps over this proxy's code and lands in the wrapped provider instead.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentClosedPropertyModifiedConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<ClosedPropertyModifiedConflict, ClosedPropertyModifiedConflictData>, IConcurrentSpecificMergeConflictDataProvider
	{
		private readonly IConcurrentSpecificMergeConflictDataProvider __item0;
		private readonly IConcurrentSpecificMergeConflictDataProvider<ClosedPropertyModifiedConflict, ClosedPropertyModifiedConflictData> __item1;
		private readonly ILogger _logger;
		/// <summary>
		/// __value must implement both provider interfaces; otherwise one of the casts throws
		/// InvalidCastException before the proxy exists.
		/// </summary>
		internal CallLoggerForConcurrentClosedPropertyModifiedConflictDataProvider(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			this._logger = logger;
			__item0 = (IConcurrentSpecificMergeConflictDataProvider)__value;
			__item1 = (IConcurrentSpecificMergeConflictDataProvider<ClosedPropertyModifiedConflict, ClosedPropertyModifiedConflictData>)__value;
		}

		public ClosedPropertyModifiedConflictData GetData(Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess, ClosedPropertyModifiedConflict conflict)
		{
			// The logged name is the wrapped provider's GetData, so log entries point at that
			// provider rather than at this proxy.
			string ___methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.ClosedPropertyModified.ConcurrentClosedPropertyModifiedConflictDataProvider.GetData";
			var ___argumentsStringBuilder = new System.Text.StringBuilder();
			___argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
			___argumentsStringBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.ClosedPropertyModified.ClosedPropertyModifiedConflict conflict = {conflict} ");
			this._logger.Debug("{MethodName} is called {Arguments}", ___methodName, ___argumentsStringBuilder.ToString());
			// Timing starts after the entry log, so the measured milliseconds cover only the
			// forwarded call.
			System.Diagnostics.Stopwatch ___stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				ClosedPropertyModifiedConflictData ___result = __item1.GetData(readAccess, conflict);
				___stopwatch.Stop();
				this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ___methodName, ___result, ___stopwatch.ElapsedMilliseconds);
				return ___result;
			}
			catch (Exception e)
			{
				// On failure the stopwatch is never read, so no elapsed time is logged. The bare
				// throw keeps the original exception and its stack trace for the caller.
				this._logger.Warning("{MethodName} throws {@Exception}", ___methodName, e);
				throw;
			}
		}
    }
}

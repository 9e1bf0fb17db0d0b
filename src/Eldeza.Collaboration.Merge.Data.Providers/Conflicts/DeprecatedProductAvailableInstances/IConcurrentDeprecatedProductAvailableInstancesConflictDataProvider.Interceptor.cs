/*
 * Puts call logging around a deprecated-product-available-instances conflict data provider. Each
 * GetData call writes a debug entry with the method name and the rendered arguments, then forwards
 * to the wrapped object. It then writes either the result with the elapsed milliseconds or a
 * warning carrying the exception, which is rethrown. The proxy keeps no state across calls beyond
 * the wrapped object and the logger.
 */
using System;
using Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductAvailableInstances;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.DeprecatedProductAvailableInstances
{
	/// <summary>
	/// The debugger steps over this proxy's code, so stepping into GetData reaches the wrapped
	/// provider directly.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentDeprecatedProductAvailableInstancesConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<DeprecatedProductAvailableInstancesConflict, DeprecatedProductAvailableInstancesConflictData>, IConcurrentSpecificMergeConflictDataProvider
	{
		/// <summary>
		/// __item0 and __item1 refer to the same wrapped object, through its non-generic and its
		/// generic provider interface. GetData forwards through __item1.
		/// </summary>
		private readonly IConcurrentSpecificMergeConflictDataProvider __item0;
		private readonly IConcurrentSpecificMergeConflictDataProvider<DeprecatedProductAvailableInstancesConflict, DeprecatedProductAvailableInstancesConflictData> __item1;
		private readonly ILogger _logger;
		/// <summary>
		/// If __value lacks either interface, the matching cast throws InvalidCastException.
		/// </summary>
		internal CallLoggerForConcurrentDeprecatedProductAvailableInstancesConflictDataProvider(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			this._logger = logger;
			__item0 = (IConcurrentSpecificMergeConflictDataProvider)__value;
			__item1 = (IConcurrentSpecificMergeConflictDataProvider<DeprecatedProductAvailableInstancesConflict, DeprecatedProductAvailableInstancesConflictData>)__value;
		}

		public DeprecatedProductAvailableInstancesConflictData GetData(Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess, DeprecatedProductAvailableInstancesConflict conflict)
		{
			string ___methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.DeprecatedProductAvailableInstances.ConcurrentDeprecatedProductAvailableInstancesConflictDataProvider.GetData";
			var ___argumentsStringBuilder = new System.Text.StringBuilder();
			// Arguments are rendered by string interpolation from their ToString output; a null
			// argument renders as empty text.
			___argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
			___argumentsStringBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductAvailableInstances.DeprecatedProductAvailableInstancesConflict conflict = {conflict} ");
			this._logger.Debug("{MethodName} is called {Arguments}", ___methodName, ___argumentsStringBuilder.ToString());
			// The stopwatch starts only after the entry log is written, so formatting and logging
			// are not counted.
			System.Diagnostics.Stopwatch ___stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Only the forwarded call and the result log sit inside the try, so an exception
				// from the entry log is not caught here.
				DeprecatedProductAvailableInstancesConflictData ___result = __item1.GetData(readAccess, conflict);
				___stopwatch.Stop();
				this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ___methodName, ___result, ___stopwatch.ElapsedMilliseconds);
				return ___result;
			}
			catch (Exception e)
			{
				// A failure is logged as a warning without elapsed time. The bare throw then
				// passes the same exception on with its stack trace intact.
				this._logger.Warning("{MethodName} throws {@Exception}", ___methodName, e);
				throw;
			}
		}
    }
}

/*
 * Adds call logging to a deprecated-product-used-in-opposite-branch conflict data provider.
 * GetData logs its arguments at debug level and times the forwarded call. It logs the returned
 * value with the milliseconds spent, and on an exception it logs a warning and rethrows. The
 * constructor casts the single wrapped object to both provider interfaces, and GetData uses the
 * generic one.
 */
using System;
using Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductUsedInOppositeBranch;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.DeprecatedProductUsedInOppositeBranch
{
	/// <summary>
	/// The debugger steps over this class, so stepping through a call goes straight into the
	/// wrapped provider.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentDeprecatedProductUsedInOppositeBranchConflictDataProvider : IConcurrentSpecificMergeConflictDataProvider<DeprecatedProductUsedInOppositeBranchConflict, DeprecatedProductUsedInOppositeBranchConflictData>, IConcurrentSpecificMergeConflictDataProvider
	{
		/// <summary>
		/// Both fields point at the same wrapped instance, viewed through the non-generic and the
		/// generic provider interface.
		/// </summary>
		private readonly IConcurrentSpecificMergeConflictDataProvider __item0;
		private readonly IConcurrentSpecificMergeConflictDataProvider<DeprecatedProductUsedInOppositeBranchConflict, DeprecatedProductUsedInOppositeBranchConflictData> __item1;
		private readonly ILogger _logger;
		/// <summary>
		/// A __value that does not implement both interfaces makes a cast throw
		/// InvalidCastException, so no half-built proxy exists.
		/// </summary>
		internal CallLoggerForConcurrentDeprecatedProductUsedInOppositeBranchConflictDataProvider(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			this._logger = logger;
			__item0 = (IConcurrentSpecificMergeConflictDataProvider)__value;
			__item1 = (IConcurrentSpecificMergeConflictDataProvider<DeprecatedProductUsedInOppositeBranchConflict, DeprecatedProductUsedInOppositeBranchConflictData>)__value;
		}

		public DeprecatedProductUsedInOppositeBranchConflictData GetData(Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess, DeprecatedProductUsedInOppositeBranchConflict conflict)
		{
			// The name logged is the wrapped provider's method, not this proxy's, so log readers
			// see the underlying provider.
			string ___methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.DeprecatedProductUsedInOppositeBranch.ConcurrentDeprecatedProductUsedInOppositeBranchConflictDataProvider.GetData";
			var ___argumentsStringBuilder = new System.Text.StringBuilder();
			// Each argument is written with its type name and its ToString value; a null argument
			// appears as empty text after the equals sign.
			___argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
			___argumentsStringBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductUsedInOppositeBranch.DeprecatedProductUsedInOppositeBranchConflict conflict = {conflict} ");
			this._logger.Debug("{MethodName} is called {Arguments}", ___methodName, ___argumentsStringBuilder.ToString());
			// Timing begins after the entry log, so the reported milliseconds measure only the
			// wrapped call.
			System.Diagnostics.Stopwatch ___stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				DeprecatedProductUsedInOppositeBranchConflictData ___result = __item1.GetData(readAccess, conflict);
				___stopwatch.Stop();
				// The result is handed to the logger as an object, not pre-rendered, and is
				// returned unchanged.
				this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ___methodName, ___result, ___stopwatch.ElapsedMilliseconds);
				return ___result;
			}
			catch (Exception e)
			{
				// The warning carries the exception itself, and the bare throw rethrows it with
				// its stack trace, so callers see the same failure.
				this._logger.Warning("{MethodName} throws {@Exception}", ___methodName, e);
				throw;
			}
		}
    }
}

/*
 * Logs calls made to a product local-vs-other family create-restore conflict data provider.
 * GetData writes a debug entry naming the method and rendering both arguments, then calls the
 * wrapped object. Afterwards it logs the result with elapsed milliseconds, or, if the call throws,
 * logs a warning and rethrows the same exception. The wrapped object is received as object and
 * exposed through both provider interfaces.
 */
using System;
using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.Product
{
	/// <summary>
	/// The debugger steps over this proxy's code, so stepping into GetData ends up in the wrapped
	/// provider.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentProductLocalVsOtherFamilyCreateRestoreConflictDataProvider
		: IConcurrentSpecificMergeConflictDataProvider<ProductLocalVsOtherFamilyCreateRestoreConflict, ProductLocalVsOtherFamilyCreateRestoreConflictData>,
			IConcurrentSpecificMergeConflictDataProvider
	{
		/// <summary>
		/// The same wrapped object is held through the non-generic and the generic provider
		/// interface; only the generic one is called from GetData.
		/// </summary>
		private readonly IConcurrentSpecificMergeConflictDataProvider __item0;
		private readonly IConcurrentSpecificMergeConflictDataProvider<ProductLocalVsOtherFamilyCreateRestoreConflict, ProductLocalVsOtherFamilyCreateRestoreConflictData> __item1;
		private readonly ILogger _logger;
		/// <summary>
		/// The casts require __value to implement both interfaces; otherwise construction fails
		/// with InvalidCastException.
		/// </summary>
		internal CallLoggerForConcurrentProductLocalVsOtherFamilyCreateRestoreConflictDataProvider(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			this._logger = logger;
			__item0 = (IConcurrentSpecificMergeConflictDataProvider)__value;
			__item1 = (IConcurrentSpecificMergeConflictDataProvider<ProductLocalVsOtherFamilyCreateRestoreConflict, ProductLocalVsOtherFamilyCreateRestoreConflictData>)__value;
		}
		public ProductLocalVsOtherFamilyCreateRestoreConflictData GetData(Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess, ProductLocalVsOtherFamilyCreateRestoreConflict conflict)
		{
			// The logged name points at the wrapped provider's GetData, so entries read as calls
			// to that provider.
			string ___methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.Product.ConcurrentProductLocalVsOtherFamilyCreateRestoreConflictDataProvider.GetData";
			var ___argumentsStringBuilder = new System.Text.StringBuilder();
			// Argument values come from string interpolation of their ToString output, and a null
			// argument prints as empty text.
			___argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
			___argumentsStringBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product.ProductLocalVsOtherFamilyCreateRestoreConflict conflict = {conflict} ");
			this._logger.Debug("{MethodName} is called {Arguments}", ___methodName, ___argumentsStringBuilder.ToString());
			// The stopwatch starts after the entry log, so the elapsed time excludes argument
			// formatting.
			System.Diagnostics.Stopwatch ___stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The proxy adds no argument checks of its own; null handling is left to the
				// wrapped provider.
				ProductLocalVsOtherFamilyCreateRestoreConflictData ___result = __item1.GetData(readAccess, conflict);
				___stopwatch.Stop();
				// Elapsed time is read after Stop, so the logged milliseconds cover only the
				// forwarded call.
				this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ___methodName, ___result, ___stopwatch.ElapsedMilliseconds);
				return ___result;
			}
			catch (Exception e)
			{
				// A thrown exception is logged as a warning with no elapsed time. The bare throw
				// then lets it propagate with its stack trace unchanged.
				this._logger.Warning("{MethodName} throws {@Exception}", ___methodName, e);
				throw;
			}
		}
    }
}

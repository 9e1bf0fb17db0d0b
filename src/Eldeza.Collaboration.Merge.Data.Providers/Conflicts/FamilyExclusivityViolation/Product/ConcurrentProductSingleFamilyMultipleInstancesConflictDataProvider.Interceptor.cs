/*
 * Records call logging around a product single-family multiple-instances conflict data provider.
 * Each GetData call logs the method name and the argument text at debug level, then forwards to
 * the wrapped provider. It then logs the returned data with its elapsed milliseconds. If the
 * provider throws, a warning with the exception is logged and the exception is rethrown untouched.
 */
using System;
using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.Product
{
	/// <summary>
	/// The debugger steps over this proxy, so a step into GetData arrives at the wrapped provider.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentProductSingleFamilyMultipleInstancesConflictDataProvider
		: IConcurrentSpecificMergeConflictDataProvider<ProductSingleFamilyMultipleInstancesConflict, ProductSingleFamilyMultipleInstancesConflictData>,
			IConcurrentSpecificMergeConflictDataProvider
	{
		/// <summary>
		/// Both fields refer to one wrapped object; GetData calls it through the generic interface
		/// held in __item1.
		/// </summary>
		private readonly IConcurrentSpecificMergeConflictDataProvider __item0;
		private readonly IConcurrentSpecificMergeConflictDataProvider<ProductSingleFamilyMultipleInstancesConflict, ProductSingleFamilyMultipleInstancesConflictData> __item1;
		private readonly ILogger _logger;
		/// <summary>
		/// Unless __value implements both provider interfaces, a cast throws InvalidCastException
		/// and the proxy is not built.
		/// </summary>
		internal CallLoggerForConcurrentProductSingleFamilyMultipleInstancesConflictDataProvider(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			this._logger = logger;
			__item0 = (IConcurrentSpecificMergeConflictDataProvider)__value;
			__item1 = (IConcurrentSpecificMergeConflictDataProvider<ProductSingleFamilyMultipleInstancesConflict, ProductSingleFamilyMultipleInstancesConflictData>)__value;
		}
		public ProductSingleFamilyMultipleInstancesConflictData GetData(Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess, ProductSingleFamilyMultipleInstancesConflict conflict)
		{
			// The method name names the wrapped provider's GetData, so log entries are attributed
			// to it rather than to this proxy.
			string ___methodName = "Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.Product.ConcurrentProductSingleFamilyMultipleInstancesConflictDataProvider.GetData";
			var ___argumentsStringBuilder = new System.Text.StringBuilder();
			// Values are rendered by string interpolation from ToString; a null readAccess or
			// conflict appears as empty text.
			___argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
			___argumentsStringBuilder.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product.ProductSingleFamilyMultipleInstancesConflict conflict = {conflict} ");
			this._logger.Debug("{MethodName} is called {Arguments}", ___methodName, ___argumentsStringBuilder.ToString());
			// Measurement starts after the entry log, so only the wrapped call is timed.
			System.Diagnostics.Stopwatch ___stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The proxy adds no checks of its own; null handling is left to the wrapped
				// provider.
				ProductSingleFamilyMultipleInstancesConflictData ___result = __item1.GetData(readAccess, conflict);
				___stopwatch.Stop();
				this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", ___methodName, ___result, ___stopwatch.ElapsedMilliseconds);
				return ___result;
			}
			catch (Exception e)
			{
				// On an exception no duration is logged. The warning holds the exception, and the
				// bare throw rethrows it with the original stack trace.
				this._logger.Warning("{MethodName} throws {@Exception}", ___methodName, e);
				throw;
			}
		}
    }
}

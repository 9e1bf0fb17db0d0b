/*
 * Logs every call made through the comparator interface and forwards it to an inner comparator,
 * which supplies all results. Before the call it writes the arguments at debug level; afterwards
 * it writes the result and the elapsed milliseconds, or on an exception writes a warning and
 * rethrows so the failure still reaches the caller.
 */
using System;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.InternationalSystemOfUnits;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsComparison.Comparators
{
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForSpeedColorPairCollectionComparator : IValueObjectComparator
	{
		/// <summary>
		/// Inner comparator; the wrapper only adds logging around it.
		/// </summary>
		private readonly IValueObjectComparator __item0;
		private readonly ILogger _logger;

		internal CallLoggerForSpeedColorPairCollectionComparator(IValueObjectComparator __value, ILogger logger)
		{
			// Run before assignment; neither field is set until both checks pass.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			__item0 = __value;
		}

		public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
		{
			// Names the speed color pair collection comparator method in each entry of this call,
			// whatever the inner comparator actually is.
			var methodName = "Eldeza.ValueObjectsComparison.Comparators.SpeedColorPairCollectionComparator.IsConditionTrue";

			var argumentLogging = new StringBuilder();
			// Operands become text through ToString, with null printed as empty; collections show
			// only what their ToString returns. The text is built even if debug entries are
			// filtered out.
			argumentLogging.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
			argumentLogging.Append($"object leftOperand = {leftOperand} ");
			argumentLogging.Append($"object rightOperand = {rightOperand} ");

			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentLogging.ToString());

			// Timing starts after the call entry and stops before the result entry, so it spans
			// the inner call alone; 1.2 ms logs as 1.
			var sw = System.Diagnostics.Stopwatch.StartNew();

			try
			{
				var result = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);

				return result;
			}
			catch (Exception ex)
			{
				// Failure skips the duration; throw; rethrows the exception unchanged, so callers
				// see the same error and stack trace as without the wrapper.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
				throw;
			}
		}
		public Type SupportedType
		{
			get
			{
				var methodName = "Eldeza.ValueObjectsComparison.Comparators.SpeedColorPairCollectionComparator.get_SupportedType";

				var argumentLogging = new StringBuilder();

				// Getters take no arguments, so the logged argument text is empty.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentLogging.ToString());

				var sw = System.Diagnostics.Stopwatch.StartNew();

				try
				{
					var result = __item0.SupportedType;
					sw.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);

					return result;
				}
				catch (Exception ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
					throw;
				}
			}
		}
		public ConstantList<ComparisonOperator> SupportedOperators
		{
			get
			{
				var methodName = "Eldeza.ValueObjectsComparison.Comparators.SpeedColorPairCollectionComparator.get_SupportedOperators";

				var argumentLogging = new StringBuilder();

				_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentLogging.ToString());

				var sw = System.Diagnostics.Stopwatch.StartNew();

				try
				{
					var result = __item0.SupportedOperators;
					sw.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);

					return result;
				}
				catch (Exception ex)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
					throw;
				}
			}
		}
	}
}

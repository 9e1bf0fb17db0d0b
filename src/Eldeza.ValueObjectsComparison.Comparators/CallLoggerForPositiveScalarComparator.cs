/*
 * Wraps an inner IValueObjectComparator so that each call to it is logged. On entry a debug entry
 * records the arguments, and on success another records the return value and the whole elapsed
 * milliseconds. On failure a warning records the exception, which is then rethrown. Results and
 * exceptions pass through unchanged.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Interceptors;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.ValueObjectsComparison.Comparators
{
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForPositiveScalarComparator : IValueObjectComparator
	{
		/// <summary>
		/// The inner comparator is supplied once at construction and read by all three members, and
		/// it is never replaced.
		/// </summary>
		private readonly IValueObjectComparator __item0;
		private readonly ILogger _logger;

		internal CallLoggerForPositiveScalarComparator(IValueObjectComparator __value, ILogger logger)
		{
			// Both collaborators go through the null guard before assignment.
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");

			_logger = logger;
			__item0 = __value;
		}
		public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
		{
			const String methodName = "Eldeza.ValueObjectsComparison.Comparators.PositiveScalarComparator.IsConditionTrue";

			StringBuilder arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
			// No range check is made here, so operands reach the inner comparator exactly as given
			// and only their text is logged.
			arguments.Append($"object leftOperand = {leftOperand} ");
			arguments.Append($"object rightOperand = {rightOperand} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			// Timing starts after the entry log, so the formatting cost is excluded.
			var watch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				bool returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
				watch.Stop();
				// A call taking 0.3 ms is logged as 0 elapsed.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				// A bare throw is used, so the exception's stack trace still points into the inner
				// comparator.
				throw;
			}
		}

		public Type SupportedType
		{
			get
			{
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.PositiveScalarComparator.get_SupportedType";

				StringBuilder arguments = new StringBuilder();
				// The builder is empty, so this entry has blank argument text.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{


					// Each access delegates to the inner comparator, and the wrapper does not
					// store the type.
					Type returnValue = __item0.SupportedType;
					watch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);

					return returnValue;
				}
				catch (Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
		}

		public global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<ComparisonOperator> SupportedOperators
		{
			get
			{
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.PositiveScalarComparator.get_SupportedOperators";

				StringBuilder arguments = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{


					// Each access fetches the list again and logs it, and the reference is
					// returned unmodified.
					global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<ComparisonOperator> returnValue = __item0.SupportedOperators;
					watch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);

					return returnValue;
				}
				catch (Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
		}
	}
}

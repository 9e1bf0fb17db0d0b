/*
 * Wraps another IValueObjectComparator and forwards each of its members to it unchanged. It writes
 * a debug entry before each call and another after it with the elapsed milliseconds. The
 * constructor stores the inner comparator and the logger once, and every member then reads both.
 * When the inner member throws, the exception is logged as a warning and rethrown, so callers see
 * the same failure they would see without the wrapper.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Interceptors;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.ValueObjectsComparison.Comparators
{
	/// <summary>
	/// The debugger steps over these members, so stepping into a call lands in the inner
	/// comparator's code.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForNullableWrapperOfStructDateTimeComparator : IValueObjectComparator
	{
		private readonly IValueObjectComparator __item0;
		private readonly ILogger _logger;

		internal CallLoggerForNullableWrapperOfStructDateTimeComparator(IValueObjectComparator __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");

			_logger = logger;
			__item0 = __value;
		}
		public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
		{
			// Log entries carry this fixed text, not the runtime type of the inner comparator.
			const String methodName = "Eldeza.ValueObjectsComparison.Comparators.NullableWrapperOfStructDateTimeComparator.IsConditionTrue";

			StringBuilder arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
			// Operands are formatted through interpolation before the inner call, and a null
			// operand renders as nothing after the equals sign.
			arguments.Append($"object leftOperand = {leftOperand} ");
			arguments.Append($"object rightOperand = {rightOperand} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			// The watch starts after the call entry is written, so building the argument text is
			// not counted in the elapsed time.
			var watch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				bool returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
				// The watch is stopped only on success, so a throwing call logs no timing.
				watch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				// A bare throw keeps the original exception object and its stack trace.
				throw;
			}
		}

		public Type SupportedType
		{
			get
			{
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.NullableWrapperOfStructDateTimeComparator.get_SupportedType";

				StringBuilder arguments = new StringBuilder();
				// Getters take no arguments, so the builder stays empty and the argument text is
				// blank.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{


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
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.NullableWrapperOfStructDateTimeComparator.get_SupportedOperators";

				StringBuilder arguments = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{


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

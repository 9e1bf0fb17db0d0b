/*
 * Forwards every IValueObjectComparator member to an inner comparator while logging each call. A
 * debug entry with the arguments comes before the call, and a debug entry with the return value
 * and elapsed milliseconds comes after it. If the inner member throws, a warning with the
 * exception is written and the same exception is rethrown. The wrapper holds no state beyond the
 * inner comparator and the logger set in its constructor.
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
	internal sealed class CallLoggerForPosition2DComparator : IValueObjectComparator
	{
		/// <summary>
		/// This is the target of every forwarded call, and the wrapper never alters what goes in or
		/// comes out.
		/// </summary>
		private readonly IValueObjectComparator __item0;
		private readonly ILogger _logger;

		internal CallLoggerForPosition2DComparator(IValueObjectComparator __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");

			_logger = logger;
			__item0 = __value;
		}
		public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
		{
			// This fixed text identifies the call in every entry this method writes.
			const String methodName = "Eldeza.ValueObjectsComparison.Comparators.Position2DComparator.IsConditionTrue";

			StringBuilder arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
			arguments.Append($"object leftOperand = {leftOperand} ");
			arguments.Append($"object rightOperand = {rightOperand} ");
			// The argument string is built and passed on every call, whatever level the logger is
			// set to.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var watch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				bool returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
				// The stop comes before the result entry, so the time covers only the inner call.
				watch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				// A bare throw rethrows the original exception with its stack trace intact.
				throw;
			}
		}

		public Type SupportedType
		{
			get
			{
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.Position2DComparator.get_SupportedType";

				StringBuilder arguments = new StringBuilder();
				// A getter has no parameters, so this entry carries empty argument text.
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
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.Position2DComparator.get_SupportedOperators";

				StringBuilder arguments = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{


					// Each read goes to the inner comparator anew, and the list reference is
					// passed back unchanged.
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

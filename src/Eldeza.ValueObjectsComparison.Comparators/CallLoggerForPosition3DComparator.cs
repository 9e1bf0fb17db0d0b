/*
 * Adds call logging around an inner IValueObjectComparator without changing its behaviour.
 * Arguments are logged before delegation, and the result and elapsed milliseconds after it. Any
 * exception is logged as a warning before it is rethrown. The constructor fixes both
 * collaborators, and each member reads them on every call.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Interceptors;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.ValueObjectsComparison.Comparators
{
	/// <summary>
	/// The debugger skips these members, so stepping in lands in the inner comparator.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForPosition3DComparator : IValueObjectComparator
	{
		private readonly IValueObjectComparator __item0;
		private readonly ILogger _logger;

		internal CallLoggerForPosition3DComparator(IValueObjectComparator __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");

			_logger = logger;
			__item0 = __value;
		}
		/// <summary>
		/// The method returns exactly what the inner comparator returns for the same three
		/// arguments.
		/// </summary>
		public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
		{
			const String methodName = "Eldeza.ValueObjectsComparison.Comparators.Position3DComparator.IsConditionTrue";

			StringBuilder arguments = new StringBuilder();
			// Arguments are rendered as type, name and value, each followed by a space, in
			// declaration order.
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
			arguments.Append($"object leftOperand = {leftOperand} ");
			arguments.Append($"object rightOperand = {rightOperand} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var watch = System.Diagnostics.Stopwatch.StartNew();
			// Every path through this try either returns the inner result or rethrows.
			try
			{

				bool returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
				watch.Stop();
				// This entry is logged only after the watch stops, and the value is in truncated
				// milliseconds, so 1.4 ms shows as 1.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (Exception exception)
			{
				// The exception is passed as a template value rather than formatted into the
				// message.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		public Type SupportedType
		{
			get
			{
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.Position3DComparator.get_SupportedType";

				StringBuilder arguments = new StringBuilder();
				// Getter entries have blank argument text, since there are no parameters.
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
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.Position3DComparator.get_SupportedOperators";

				StringBuilder arguments = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{


					// The list is passed through as the inner comparator supplied it, and any
					// later read fetches it again.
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

/*
 * Logs calls to an inner IValueObjectComparator. Each of its three members writes a debug entry,
 * delegates to the inner comparator, and writes the result with the elapsed whole milliseconds.
 * Failures are logged as warnings and rethrown unchanged. The inner comparator and the logger are
 * set once by the constructor and only read afterwards.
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
	internal sealed class CallLoggerForPosition3DCollectionComparator : IValueObjectComparator
	{
		private readonly IValueObjectComparator __item0;
		private readonly ILogger _logger;

		/// <summary>
		/// The constructor is internal, so only code in the same assembly can wrap a comparator
		/// this way.
		/// </summary>
		internal CallLoggerForPosition3DCollectionComparator(IValueObjectComparator __value, ILogger logger)
		{
			// Both arguments are checked before either is stored.
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");

			_logger = logger;
			__item0 = __value;
		}
		public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
		{
			const String methodName = "Eldeza.ValueObjectsComparison.Comparators.Position3DCollectionComparator.IsConditionTrue";

			StringBuilder arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
			arguments.Append($"object leftOperand = {leftOperand} ");
			// Operands appear as their ToString text, so a collection operand shows whatever its
			// ToString returns, not necessarily its elements.
			arguments.Append($"object rightOperand = {rightOperand} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var watch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				bool returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
				// The stopwatch stops here only when the inner call returns, so on a throw the
				// elapsed time goes unlogged.
				watch.Stop();
				// The milliseconds are truncated, so a call lasting 2.9 ms is logged as 2.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				// The rethrow preserves the original stack trace, so upstream handlers see the
				// inner comparator's frames.
				throw;
			}
		}

		public Type SupportedType
		{
			get
			{
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.Position3DCollectionComparator.get_SupportedType";

				StringBuilder arguments = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{


					// The value is not cached, so every read reaches the inner comparator and
					// writes two debug entries.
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
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.Position3DCollectionComparator.get_SupportedOperators";

				StringBuilder arguments = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{


					// The list is returned as received from the inner comparator.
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

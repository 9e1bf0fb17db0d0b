/*
 * Interposes logging between callers and an inner IValueObjectComparator. Every member writes a
 * debug entry, delegates, and then writes the result with the elapsed whole milliseconds. An
 * exception is logged as a warning and rethrown. Nothing is cached or altered, and the wrapper's
 * only state is the inner comparator and the logger given to its constructor.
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
	internal sealed class CallLoggerForPowerComparator : IValueObjectComparator
	{
		private readonly IValueObjectComparator __item0;
		private readonly ILogger _logger;

		/// <summary>
		/// The constructor is internal, so wrappers can only be created from within this assembly.
		/// </summary>
		internal CallLoggerForPowerComparator(IValueObjectComparator __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");

			_logger = logger;
			__item0 = __value;
		}
		public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
		{
			// This text, not the inner comparator's runtime type, identifies the call in each
			// entry.
			const String methodName = "Eldeza.ValueObjectsComparison.Comparators.PowerComparator.IsConditionTrue";

			StringBuilder arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.ComparisonOperator comparisonOperator = {comparisonOperator} ");
			arguments.Append($"object leftOperand = {leftOperand} ");
			arguments.Append($"object rightOperand = {rightOperand} ");
			// The argument string is built on every call, whatever the logger does with debug
			// entries.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var watch = System.Diagnostics.Stopwatch.StartNew();
			try
			{

				bool returnValue = __item0.IsConditionTrue(comparisonOperator, leftOperand, rightOperand);
				// Stopping the watch before the result entry keeps logging out of the measured
				// time.
				watch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, watch.ElapsedMilliseconds);

				return returnValue;
			}
			catch (Exception exception)
			{
				// The warning is logged before the rethrow, so the failure is recorded even if a
				// caller catches and ignores it.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				// A bare throw preserves the original stack trace.
				throw;
			}
		}

		public Type SupportedType
		{
			get
			{
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.PowerComparator.get_SupportedType";

				StringBuilder arguments = new StringBuilder();
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{


					// The value is fetched from the inner comparator on each read, and no value is
					// kept here.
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
				const String methodName = "Eldeza.ValueObjectsComparison.Comparators.PowerComparator.get_SupportedOperators";

				StringBuilder arguments = new StringBuilder();
				// With no parameters, the argument text is blank.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{


					// The inner list reference is returned directly, without copying.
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

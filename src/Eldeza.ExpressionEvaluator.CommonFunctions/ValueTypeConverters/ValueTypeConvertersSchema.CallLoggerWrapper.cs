using Eldeza.Interceptors;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters
{
	/// <summary>
	/// Представляет обёртку схемы конвертеров значений, выводящую в лог обращения к ней.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForValueTypeConvertersSchema : IValueTypeConvertersSchema
	{
		private readonly IValueTypeConvertersSchema _decorated;
		private readonly ILogger _logger;

		internal CallLoggerForValueTypeConvertersSchema(IValueTypeConvertersSchema decorated, ILogger logger)
		{
			ThrowIf.Argument.IsNull(decorated, nameof(decorated));
			ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;
			_decorated = decorated;
		}

		public IReadOnlyList<IValueTypeConverter> Converters
		{
			get
			{
				string methodName = "Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters.ValueTypeConvertersSchema.get_Converters";
				// The getter takes no arguments, so this stays empty and the log shows no
				// arguments.
				StringBuilder parameters = new StringBuilder();

				// выводим в лог информацию о вызове метода Converters
				LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, parameters.ToString());

				// Timing starts after the call log line, so the elapsed time covers only the
				// decorated getter and the log write is not counted.
				Stopwatch stopWatch = Stopwatch.StartNew();

				try
				{
					// вызов метода-оригинала
					IReadOnlyList<IValueTypeConverter> valueTypeConvertersSchemaConverters = _decorated.Converters;

					// The stopwatch is stopped before the result is logged, so the time spent
					// writing the log is not included.
					stopWatch.Stop();

					// выводим в лог информацию о возвращаемом значении метода Converters
					LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, valueTypeConvertersSchemaConverters, stopWatch.ElapsedMilliseconds);

					return valueTypeConvertersSchemaConverters;
				}
				catch (Exception exception)
				{
					// выводим в лог информацию об исключении и пробрасываем его дальше
					LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, exception);

					// A bare throw keeps the original stack trace. The exception is logged at
					// warning level and still reaches the caller; the wrapper never swallows it.
					throw;
				}
			}
		}
	}
}

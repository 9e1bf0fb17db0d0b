/*
 * Wraps an errors collector so each AddErrorMessage call is logged. The message goes to Debug
 * before forwarding and the elapsed milliseconds after a normal return, while any exception goes
 * to Warning and is rethrown unchanged. The wrapped instance does the real work, and nothing else
 * is kept.
 */
using Prisarix.Common.Guard;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

#nullable enable
namespace Eldeza.IfcMapping.Visualization.Implementation
{
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForConcurrentIfcMappingProfileEditingErrorsNotificator : IConcurrentIfcMappingProfileEditingErrorsCollector
	{
		/// <summary>
		/// Wrapped collector; every call is forwarded to it with the same argument.
		/// </summary>
		private readonly IConcurrentIfcMappingProfileEditingErrorsCollector __item0;
		private readonly ILogger _logger;
		
		internal CallLoggerForConcurrentIfcMappingProfileEditingErrorsNotificator(IConcurrentIfcMappingProfileEditingErrorsCollector __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value);
			Guard.ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			__item0 = __value;
		}
		public void AddErrorMessage(string message)
		{
			// Fixed label used in every log entry for this method.
			var methodName = "Eldeza.IfcMapping.Visualization.Implementation.ConcurrentIfcMappingProfileEditingErrorsNotificator.AddErrorMessage";
			var arguments = new StringBuilder();
			arguments.Append($"string message = {message} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				__item0.AddErrorMessage(message);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
    }
}

/*
 * Adds call logging to a report opener. The path is logged at Debug level, the wrapped
 * TryOpenReport is timed with a stopwatch, and its boolean result is logged with the elapsed
 * milliseconds.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ReportGenerator;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentReportOpener : IConcurrentReportOpener
{
	private readonly IConcurrentReportOpener __item0;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentReportOpener(IConcurrentReportOpener __value, ILogger logger)
	{
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");

		_logger = logger;
		__item0 = __value;
	}

	public bool TryOpenReport(string pathToReport)
	{
		string MethodName = "Eldeza.ReportGenerator.ConcurrentReportOpener.TryOpenReport";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"string pathToReport = {pathToReport} ");
		_logger.Debug("{MethodName} is called {Arguments}", MethodName, stringBuilder.ToString());
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			bool result = __item0.TryOpenReport(pathToReport);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception ex)
		{
			// On failure only the exception is logged, with no elapsed time. throw; rethrows it
			// with its original stack trace, so callers see the same exception they would see
			// without the wrapper.
			_logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
			throw;
		}
	}
}

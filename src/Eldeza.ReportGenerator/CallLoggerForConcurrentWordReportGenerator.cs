/*
 * Logs calls to a Word report generator and passes them through unchanged. Each of its two methods
 * logs its arguments at Debug level, times the wrapped call with a stopwatch, and logs the
 * returned value with the elapsed milliseconds. On an exception it logs the exception at Warning
 * level and rethrows it. Both constructor arguments must be non-null before they are stored.
 */
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Data;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ReportGenerator;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentWordReportGenerator : IConcurrentWordReportGenerator
{
	private readonly IConcurrentWordReportGenerator __item0;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentWordReportGenerator(IConcurrentWordReportGenerator __value, ILogger logger)
	{
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");

		_logger = logger;
		__item0 = __value;
	}

	public ReportGeneratingResult TryGenerateWord(string pathToDestination, System.Data.DataTable dataTable, TemplateData templateData, Predicate<string> isColumnDisplayed)
	{
		string MethodName = "Eldeza.ReportGenerator.ConcurrentWordReportGenerator.TryGenerateWord";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"string pathToDestination = {pathToDestination} ");
		stringBuilder.Append($"System.Data.DataTable dataTable = {dataTable} ");
		// TemplateData does not override ToString, so this part of the log shows only its type
		// name.
		stringBuilder.Append($"Eldeza.ReportGenerator.TemplateData templateData = {templateData} ");
		stringBuilder.Append($"System.Predicate<string> isColumnDisplayed = {isColumnDisplayed} ");
		_logger.Debug("{MethodName} is called {Arguments}", MethodName, stringBuilder.ToString());
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			ReportGeneratingResult reportGeneratingResult = __item0.TryGenerateWord(pathToDestination, dataTable, templateData, isColumnDisplayed);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, reportGeneratingResult, stopwatch.ElapsedMilliseconds);
			return reportGeneratingResult;
		}
		catch (Exception ex)
		{
			// The stopwatch is left running here, so no duration is logged for a failed call.
			_logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
			throw;
		}
	}

	public string GetWordTemplateTitleOrEmpty(string pathToTemplate)
	{
		string MethodName = "Eldeza.ReportGenerator.ConcurrentWordReportGenerator.GetWordTemplateTitleOrEmpty";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"string pathToTemplate = {pathToTemplate} ");
		_logger.Debug("{MethodName} is called {Arguments}", MethodName, stringBuilder.ToString());
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			// The title is returned exactly as the wrapped generator gives it. An empty string is
			// logged as a normal return value, not as a failure.
			string wordTemplateTitleOrEmpty = __item0.GetWordTemplateTitleOrEmpty(pathToTemplate);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, wordTemplateTitleOrEmpty, stopwatch.ElapsedMilliseconds);
			return wordTemplateTitleOrEmpty;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
			throw;
		}
	}
}

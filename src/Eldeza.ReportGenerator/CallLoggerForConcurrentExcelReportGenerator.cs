/*
 * Wraps another Excel report generator and logs each TryGenerateExcel call: the arguments at Debug
 * level before the call, the result with the elapsed milliseconds after it, and any exception at
 * Warning level before it is rethrown unchanged. The wrapped instance does all the work.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ReportGenerator;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentExcelReportGenerator : IConcurrentExcelReportGenerator
{
	private readonly IConcurrentExcelReportGenerator __item0;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentExcelReportGenerator(IConcurrentExcelReportGenerator __value, ILogger logger)
	{
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");

		_logger = logger;
		__item0 = __value;
	}

	public ReportGeneratingResult TryGenerateExcel(string pathToDestination, DataTable dataTable, Predicate<string> isColumnDisplayed)
	{
		// The logged name is a fixed string, not read from the wrapped instance's type.
		string MethodName = "Eldeza.ReportGenerator.ConcurrentExcelReportGenerator.TryGenerateExcel";
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append($"string pathToDestination = {pathToDestination} ");
		// Interpolation formats each argument with ToString, so the table and the predicate appear
		// as their ToString text rather than their contents.
		stringBuilder.Append($"System.Data.DataTable dataTable = {dataTable} ");
		stringBuilder.Append($"System.Predicate<string> isColumnDisplayed = {isColumnDisplayed} ");
		_logger.Debug("{MethodName} is called {Arguments}", MethodName, stringBuilder.ToString());
		Stopwatch stopwatch = Stopwatch.StartNew();
		try
		{
			ReportGeneratingResult reportGeneratingResult = __item0.TryGenerateExcel(pathToDestination, dataTable, isColumnDisplayed);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, reportGeneratingResult, stopwatch.ElapsedMilliseconds);
			return reportGeneratingResult;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
			throw;
		}
	}
}

/*
 * Wraps the view-to-DWG export executor and logs each ExportToDatabase call at debug level. The
 * arguments are logged before the call and the elapsed milliseconds after it. An exception is
 * logged as a warning and rethrown unchanged.
 */
using Eldeza.CadPlatform;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadExportToDwg.Commands.ExportExecutors;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentExportViewToDwgExecutor : IConcurrentExportViewToDwgExecutor
{
	private readonly IConcurrentExportViewToDwgExecutor __item0;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentExportViewToDwgExecutor(IConcurrentExportViewToDwgExecutor __value, ILogger logger)
	{
		ThrowIf.Argument.IsNull(__value);
		ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		__item0 = __value;
	}

	public void ExportToDatabase(CadEnvironment environment, CadDatabaseCookie destinationDatabase, ViewId viewId)
	{
		var methodName = "Eldeza.CadExportToDwg.Commands.ExportExecutors.ConcurrentExportViewToDwgExecutor.ExportToDatabase";
		var arguments = new StringBuilder();
		// CadEnvironment is ref-like and cannot be formatted, so a fixed note takes the place of
		// its value.
		arguments.Append("Eldeza.CadPlatform.CadEnvironment environment = RefLike type without ToString() method ");
		arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase = {destinationDatabase} ");
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			__item0.ExportToDatabase(environment, destinationDatabase, viewId);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			// A bare throw keeps the original stack trace; no elapsed time is logged on this path.
			throw;
		}
	}
}

/*
 * Wraps the parametric-graphic DWG export executor and logs its two calls at debug level. Each
 * call's arguments are logged first, then the result (if any) and the elapsed milliseconds. Any
 * exception is logged as a warning and rethrown unchanged, so the wrapper never alters results or
 * failures.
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
internal sealed class CallLoggerForConcurrentExportParametricGraphicToDwgExecutor : IConcurrentExportParametricGraphicToDwgExecutor
{
	private readonly IConcurrentExportParametricGraphicToDwgExecutor __item0;
	private readonly ILogger _logger;

	internal CallLoggerForConcurrentExportParametricGraphicToDwgExecutor(IConcurrentExportParametricGraphicToDwgExecutor __value, ILogger logger)
	{
		ThrowIf.Argument.IsNull(__value);
		ThrowIf.Argument.IsNull(logger);
		_logger = logger;
		__item0 = __value;
	}

	public bool CanExecute(ViewId viewId)
	{
		// The logged name is the wrapped executor's method, so log entries look like calls to the
		// real implementation.
		var methodName = "Eldeza.CadExportToDwg.Commands.ExportExecutors.ConcurrentExportParametricGraphicToDwgExecutor.CanExecute";
		var arguments = new StringBuilder();
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			var result = __item0.CanExecute(viewId);
			stopwatch.Stop();
			// The boolean result is logged together with the duration of the inner call alone.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
			return result;
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			throw;
		}
	}

	public void ExportToDatabase(CadEnvironment environment, CadDatabaseCookie destinationDatabase, ViewId viewId)
	{
		var methodName = "Eldeza.CadExportToDwg.Commands.ExportExecutors.ConcurrentExportParametricGraphicToDwgExecutor.ExportToDatabase";
		var arguments = new StringBuilder();
		// CadEnvironment is ref-like and cannot be formatted here, so a fixed note is logged
		// instead of its value.
		arguments.Append("Eldeza.CadPlatform.CadEnvironment environment = RefLike type without ToString() method ");
		arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase = {destinationDatabase} ");
		arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			__item0.ExportToDatabase(environment, destinationDatabase, viewId);
			stopwatch.Stop();
			// The method returns nothing, so only the elapsed time is logged on success.
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			// A bare throw keeps the original stack trace, and elapsed time is not logged on
			// failure.
			throw;
		}
	}
}

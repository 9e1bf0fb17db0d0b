/*
 * Logging and timing proxy for IConcurrentExportSingleViewToDwgExecutor. Export writes its
 * arguments at Debug level and forwards them unchanged to the wrapped executor. It then logs the
 * elapsed milliseconds, or, if the executor throws, logs a Warning and rethrows.
 */
using Eldeza.CadPlatform;
using Eldeza.ExportViewToDwg.BasicData;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

[Eldeza.Interceptors.InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentExportSingleViewToDwgExecutor : IConcurrentExportSingleViewToDwgExecutor
{
	/// <summary>
	/// A null wrapped executor or logger is rejected, so Export never has to check its fields.
	/// </summary>
	internal CallLoggerForConcurrentExportSingleViewToDwgExecutor(IConcurrentExportSingleViewToDwgExecutor __value, Prisarix.Common.Logging.ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

		_logger = logger;

		__item0 = __value;
	}

	public void Export(global::Eldeza.CadPlatform.CadEnvironment environment, global::Eldeza.ExportViewToDwg.BasicData.SingleViewExportData singleViewExportData, Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase, Eldeza.CadExportToDwg.Commands.ViewExporter.ViewToDwgExportContext context)
	{
		var __helper__MethodName = "Eldeza.CadExportToDwg.Commands.ViewExporter.ConcurrentExportSingleViewToDwgExecutor.Export";
		var __helper__builder = new StringBuilder();
		// environment appears in the log only as fixed text. singleViewExportData,
		// destinationDatabase and context are interpolated, so their ToString results are what
		// show up.
		__helper__builder.Append($"Eldeza.CadPlatform.CadEnvironment environment = RefLike type without ToString() method ");
		__helper__builder.Append($"Eldeza.ExportViewToDwg.BasicData.SingleViewExportData singleViewExportData = {singleViewExportData} ");
		__helper__builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase = {destinationDatabase} ");
		__helper__builder.Append($"Eldeza.CadExportToDwg.Commands.ViewExporter.ViewToDwgExportContext context = {context} ");

		_logger.Debug("{MethodName} is called {Arguments}", __helper__MethodName, __helper__builder.ToString());
		var __helper__stopWatch = Stopwatch.StartNew();
		try
		{
			__item0.Export(environment, singleViewExportData, destinationDatabase, context);
			__helper__stopWatch.Stop();
			// Export returns nothing, so the success message carries only the method name and the
			// time measured around the wrapped call. The stopwatch is stopped first, so logging is
			// not counted.
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __helper__MethodName, __helper__stopWatch.ElapsedMilliseconds);

		}
		catch (System.Exception __helper__exception)
		{
			// The exception is logged without timing, and throw; rethrows it with its stack trace
			// kept.
			_logger.Warning("{MethodName} throws {@Exception}", __helper__MethodName, __helper__exception);
			throw;
		}
	}

	private readonly IConcurrentExportSingleViewToDwgExecutor __item0;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}

/*
 * Logging and timing proxy for IConcurrentViewToDwgExporter with two forwarded methods.
 * ExportToDatabaseWithPrimitives takes both a source and a destination database; ExportToDatabase
 * takes only the destination. Each writes its arguments at Debug level and forwards the call
 * unchanged to the wrapped exporter. It logs the elapsed milliseconds on return, or on an
 * exception logs a Warning and rethrows it. The proxy adds no state beyond the wrapped exporter
 * and the logger.
 */
using Eldeza.CadPlatform;
using Eldeza.ExportViewToDwg.BasicData;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

[Eldeza.Interceptors.InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentViewToDwgExporter : IConcurrentViewToDwgExporter
{
	/// <summary>
	/// A null wrapped exporter or logger is rejected, so neither method checks its fields.
	/// </summary>
	internal CallLoggerForConcurrentViewToDwgExporter(IConcurrentViewToDwgExporter __value, Prisarix.Common.Logging.ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

		_logger = logger;

		__item0 = __value;
	}

	public void ExportToDatabaseWithPrimitives(Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie sourceDatabase, Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase, global::Eldeza.ExportViewToDwg.BasicData.SingleViewExportData singleViewExportData, global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, Eldeza.CadExportToDwg.Commands.ViewExporter.ViewToDwgExportContext context)
	{
		var __helper__MethodName = "Eldeza.CadExportToDwg.Commands.ViewExporter.ConcurrentViewToDwgExporter.ExportToDatabaseWithPrimitives";
		var __helper__builder = new StringBuilder();
		__helper__builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie sourceDatabase = {sourceDatabase} ");
		__helper__builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase = {destinationDatabase} ");
		__helper__builder.Append($"Eldeza.ExportViewToDwg.BasicData.SingleViewExportData singleViewExportData = {singleViewExportData} ");
		// cadEnvironment is logged as fixed text, never its value. The databases, the export data
		// and the context are interpolated.
		__helper__builder.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
		__helper__builder.Append($"Eldeza.CadExportToDwg.Commands.ViewExporter.ViewToDwgExportContext context = {context} ");

		_logger.Debug("{MethodName} is called {Arguments}", __helper__MethodName, __helper__builder.ToString());
		var __helper__stopWatch = Stopwatch.StartNew();
		try
		{
			// Arguments are forwarded in the order received: source, destination, export data,
			// environment, context. The stopwatch stops straight after the call, so the logged
			// time excludes writing the message.
			__item0.ExportToDatabaseWithPrimitives(sourceDatabase, destinationDatabase, singleViewExportData, cadEnvironment, context);
			__helper__stopWatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __helper__MethodName, __helper__stopWatch.ElapsedMilliseconds);

		}
		catch (System.Exception __helper__exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __helper__MethodName, __helper__exception);
			throw;
		}
	}

	public void ExportToDatabase(Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase, global::Eldeza.ExportViewToDwg.BasicData.SingleViewExportData singleViewExportData, global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, Eldeza.CadExportToDwg.Commands.ViewExporter.ViewToDwgExportContext context)
	{
		// This method name differs from the one above, so the two export paths are distinct in the
		// log even though their arguments overlap.
		var __helper__MethodName = "Eldeza.CadExportToDwg.Commands.ViewExporter.ConcurrentViewToDwgExporter.ExportToDatabase";
		var __helper__builder = new StringBuilder();
		__helper__builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase = {destinationDatabase} ");
		__helper__builder.Append($"Eldeza.ExportViewToDwg.BasicData.SingleViewExportData singleViewExportData = {singleViewExportData} ");
		__helper__builder.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
		__helper__builder.Append($"Eldeza.CadExportToDwg.Commands.ViewExporter.ViewToDwgExportContext context = {context} ");

		_logger.Debug("{MethodName} is called {Arguments}", __helper__MethodName, __helper__builder.ToString());
		var __helper__stopWatch = Stopwatch.StartNew();
		try
		{
			// There is no source database here. The wrapped exporter gets only the destination,
			// the export data, the environment and the context.
			__item0.ExportToDatabase(destinationDatabase, singleViewExportData, cadEnvironment, context);
			__helper__stopWatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __helper__MethodName, __helper__stopWatch.ElapsedMilliseconds);

		}
		catch (System.Exception __helper__exception)
		{
			// On failure no elapsed time is logged, and throw; keeps the wrapped exporter's
			// exception and stack trace for the caller.
			_logger.Warning("{MethodName} throws {@Exception}", __helper__MethodName, __helper__exception);
			throw;
		}
	}

	/// <summary>
	/// The wrapped exporter that performs the export; it is fixed after construction.
	/// </summary>
	private readonly IConcurrentViewToDwgExporter __item0;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}

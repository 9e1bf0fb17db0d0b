/*
 * Logging and timing proxy for IConcurrentExportingDatabasePropertiesSetter that covers both
 * SetUpDestinationDatabase overloads. One overload is given only the destination database; the
 * other is also given a source database. Each writes its arguments at Debug level and forwards
 * them to the wrapped setter. It then logs the elapsed milliseconds on return, or a Warning with
 * the exception before rethrowing it. Both overloads share the same two readonly fields, and the
 * proxy keeps no other state.
 */
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

[Eldeza.Interceptors.InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentExportingDatabasePropertiesSetter : IConcurrentExportingDatabasePropertiesSetter
{
	/// <summary>
	/// A null wrapped setter or logger is rejected, so both overloads can dereference the fields
	/// freely.
	/// </summary>
	internal CallLoggerForConcurrentExportingDatabasePropertiesSetter(IConcurrentExportingDatabasePropertiesSetter __value, Prisarix.Common.Logging.ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

		_logger = logger;

		__item0 = __value;
	}

	public void SetUpDestinationDatabase(Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase, Prisarix.CadInterop.Services.OpenCadObjectService openService, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> viewData)
	{
		var __helper__MethodName = "Eldeza.CadExportToDwg.Commands.ViewExporter.ConcurrentExportingDatabasePropertiesSetter.SetUpDestinationDatabase";
		var __helper__builder = new StringBuilder();
		__helper__builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase = {destinationDatabase} ");
		// openService is written as fixed text, never its value.
		__helper__builder.Append($"Prisarix.CadInterop.Services.OpenCadObjectService openService = RefLike type without ToString() method ");
		__helper__builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> viewData = {viewData} ");

		_logger.Debug("{MethodName} is called {Arguments}", __helper__MethodName, __helper__builder.ToString());
		var __helper__stopWatch = Stopwatch.StartNew();
		try
		{
			// Timing starts after the argument message is written, so only the wrapped setter's
			// work is measured. If the setter takes 40 ms, the success message reads the method
			// name and 40.
			__item0.SetUpDestinationDatabase(destinationDatabase, openService, viewData);
			__helper__stopWatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __helper__MethodName, __helper__stopWatch.ElapsedMilliseconds);

		}
		catch (System.Exception __helper__exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", __helper__MethodName, __helper__exception);
			throw;
		}
	}

	public void SetUpDestinationDatabase(Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase, Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie sourceDatabase, Prisarix.CadInterop.Services.OpenCadObjectService openService, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> viewData)
	{
		// Both overloads log under the same method name. In the log they can be told apart only by
		// the argument list, which here includes sourceDatabase.
		var __helper__MethodName = "Eldeza.CadExportToDwg.Commands.ViewExporter.ConcurrentExportingDatabasePropertiesSetter.SetUpDestinationDatabase";
		var __helper__builder = new StringBuilder();
		__helper__builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie destinationDatabase = {destinationDatabase} ");
		__helper__builder.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie sourceDatabase = {sourceDatabase} ");
		__helper__builder.Append($"Prisarix.CadInterop.Services.OpenCadObjectService openService = RefLike type without ToString() method ");
		__helper__builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> viewData = {viewData} ");

		_logger.Debug("{MethodName} is called {Arguments}", __helper__MethodName, __helper__builder.ToString());
		var __helper__stopWatch = Stopwatch.StartNew();
		try
		{
			// sourceDatabase is passed in second position, matching the wrapped overload's order.
			// The stopwatch is stopped before the success message, so logging time is excluded.
			__item0.SetUpDestinationDatabase(destinationDatabase, sourceDatabase, openService, viewData);
			__helper__stopWatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __helper__MethodName, __helper__stopWatch.ElapsedMilliseconds);

		}
		catch (System.Exception __helper__exception)
		{
			// As in the other overload, a failure skips the elapsed-time message and rethrows the
			// original exception after the Warning.
			_logger.Warning("{MethodName} throws {@Exception}", __helper__MethodName, __helper__exception);
			throw;
		}
	}

	/// <summary>
	/// The wrapped setter receives every forwarded call; it is assigned once in the constructor.
	/// </summary>
	private readonly IConcurrentExportingDatabasePropertiesSetter __item0;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}

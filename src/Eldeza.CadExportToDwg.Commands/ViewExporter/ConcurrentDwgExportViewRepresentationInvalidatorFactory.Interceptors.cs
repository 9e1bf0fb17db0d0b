/*
 * Wraps an IConcurrentDwgExportViewRepresentationInvalidatorFactory so that each Create call is
 * logged and timed, then forwarded unchanged. Create writes its arguments at Debug level, times
 * the wrapped call with a Stopwatch and logs the elapsed milliseconds on return. On an exception
 * it logs a Warning and rethrows. The proxy keeps no state beyond its two readonly fields.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.Container;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

[Eldeza.Interceptors.InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentDwgExportViewRepresentationInvalidatorFactory : IConcurrentDwgExportViewRepresentationInvalidatorFactory
{
	/// <summary>
	/// Both arguments are required and a null one is rejected here, so Create can use the fields
	/// without further checks.
	/// </summary>
	internal CallLoggerForConcurrentDwgExportViewRepresentationInvalidatorFactory(IConcurrentDwgExportViewRepresentationInvalidatorFactory __value, Prisarix.Common.Logging.ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

		_logger = logger;

		__item0 = __value;
	}

	public DwgExportViewRepresentationInvalidator Create(global::Eldeza.Container.ILifetime lifetime, global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, global::Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider entityDatabaseProvider, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> spaceDwgViewData, Prisarix.CadInterop.Objects.Primitives.IDbBlockTableRecord destinationModelSpace)
	{
		var __helper__MethodName = "Eldeza.CadExportToDwg.Commands.ViewExporter.ConcurrentDwgExportViewRepresentationInvalidatorFactory.Create";
		var __helper__builder = new StringBuilder();
		__helper__builder.Append($"Eldeza.Container.ILifetime lifetime = {lifetime} ");
		// cadEnvironment is recorded as fixed text instead of its value, so the log never shows
		// which environment was passed.
		__helper__builder.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
		__helper__builder.Append($"Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider entityDatabaseProvider = {entityDatabaseProvider} ");
		__helper__builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> spaceDwgViewData = {spaceDwgViewData} ");
		__helper__builder.Append($"Prisarix.CadInterop.Objects.Primitives.IDbBlockTableRecord destinationModelSpace = {destinationModelSpace} ");

		_logger.Debug("{MethodName} is called {Arguments}", __helper__MethodName, __helper__builder.ToString());
		// The stopwatch starts only after the call message is written, so the reported time covers
		// the wrapped Create alone, not building or writing the argument text.
		var __helper__stopWatch = Stopwatch.StartNew();
		try
		{
			var __helper__local = __item0.Create(lifetime, cadEnvironment, entityDatabaseProvider, spaceDwgViewData, destinationModelSpace);
			__helper__stopWatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __helper__MethodName, "RefLike type without ToString() method", __helper__stopWatch.ElapsedMilliseconds);
			return __helper__local;
		}
		catch (System.Exception __helper__exception)
		{
			// A failure is logged without elapsed time. The bare throw rethrows the same exception
			// with its original stack trace, so callers see exactly what the wrapped factory
			// threw.
			_logger.Warning("{MethodName} throws {@Exception}", __helper__MethodName, __helper__exception);
			throw;
		}
	}

	private readonly IConcurrentDwgExportViewRepresentationInvalidatorFactory __item0;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}

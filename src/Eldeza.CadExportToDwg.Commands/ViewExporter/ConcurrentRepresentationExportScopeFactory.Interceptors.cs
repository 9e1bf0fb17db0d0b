/*
 * Logging and timing proxy for IConcurrentRepresentationExportScopeFactory. CreateExportScope logs
 * the view data and the representation list, then forwards them to the wrapped factory. It returns
 * the IDisposable scope it gets back, unchanged. The proxy never disposes that scope; ownership
 * passes straight to the caller.
 */
using Eldeza.ModelsRepository.DataCache.ProductViews;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

[Eldeza.Interceptors.InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentRepresentationExportScopeFactory : IConcurrentRepresentationExportScopeFactory
{
	/// <summary>
	/// A null wrapped factory or logger is rejected here.
	/// </summary>
	internal CallLoggerForConcurrentRepresentationExportScopeFactory(IConcurrentRepresentationExportScopeFactory __value, Prisarix.Common.Logging.ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

		_logger = logger;

		__item0 = __value;
	}

	public System.IDisposable CreateExportScope(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> spaceDwgViewData, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.CadViewEntities.IViewRepresentation> viewRepresentations)
	{
		var __helper__MethodName = "Eldeza.CadExportToDwg.Commands.ViewExporter.ConcurrentRepresentationExportScopeFactory.CreateExportScope";
		var __helper__builder = new StringBuilder();
		__helper__builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> spaceDwgViewData = {spaceDwgViewData} ");
		__helper__builder.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.CadViewEntities.IViewRepresentation> viewRepresentations = {viewRepresentations} ");

		_logger.Debug("{MethodName} is called {Arguments}", __helper__MethodName, __helper__builder.ToString());
		var __helper__stopWatch = Stopwatch.StartNew();
		try
		{
			var __helper__local = __item0.CreateExportScope(spaceDwgViewData, viewRepresentations);
			__helper__stopWatch.Stop();
			// Unlike the invalidator factory proxy, this one hands the returned scope itself to
			// the logger as the ReturnValue, so the scope's text form appears in the success
			// message.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __helper__MethodName, __helper__local, __helper__stopWatch.ElapsedMilliseconds);
			return __helper__local;
		}
		catch (System.Exception __helper__exception)
		{
			// If the wrapped factory throws, no scope exists to dispose. The exception is logged
			// as a Warning and rethrown unchanged.
			_logger.Warning("{MethodName} throws {@Exception}", __helper__MethodName, __helper__exception);
			throw;
		}
	}

	private readonly IConcurrentRepresentationExportScopeFactory __item0;
	private readonly Prisarix.Common.Logging.ILogger _logger;
}

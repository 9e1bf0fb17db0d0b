/*
 * Decorates an IProductConstructionMappingsProvider with call logging for its three lookups,
 * passing every argument and out parameter straight to the inner provider. Each method logs a
 * Debug entry on entry and measures the inner call with a stopwatch. It then logs the boolean
 * result and the elapsed milliseconds, or, on an exception, logs a Warning and rethrows it
 * unchanged. Only the boolean results reach the log; the mapping data handed back through out
 * parameters is never logged.
 */
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.Constructions.ClientLogic;
#pragma warning disable CA1502, CA1812, CA1813, CS1591, CS0168, CS0169, IDE0005, IDE1006

[Interceptors.InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
sealed class CallLoggerForProductConstructionMappingsProvider : IProductConstructionMappingsProvider
{
	internal CallLoggerForProductConstructionMappingsProvider(IProductConstructionMappingsProvider __value, ILogger logger)
	{
		Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		__item0 = __value;
	}
	private readonly IProductConstructionMappingsProvider __item0; private readonly ILogger _logger;

	public bool HasRootConstruction(ProductId productId)
	{
		var __method_name = "Eldeza.Constructions.ClientLogic.ProductConstructionMappingsProvider.HasRootConstruction";
		var __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productId = {productId} ");
		this._logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
		var __watch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = __item0.HasRootConstruction(productId);
			__watch.Stop();
			this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method_name, __result, __watch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			this._logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
			throw;
		}
	}

	public bool TryFindProductMappings(ProductId productId, [NotNullWhen(true)] out ProductConstructionMappingsData productMappings)
	{
		var __method_name = "Eldeza.Constructions.ClientLogic.ProductConstructionMappingsProvider.TryFindProductMappings";
		var __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productId = {productId} ");
		this._logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
		var __watch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// The out parameter is assigned directly by the inner call. If that call throws, the
			// exception propagates and the caller gets no usable productMappings. Whether the
			// value is non-null on true rests entirely on the inner provider.
			var __result = __item0.TryFindProductMappings(productId, out productMappings);
			__watch.Stop();
			this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method_name, __result, __watch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			this._logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
			throw;
		}
	}

	public bool TryFindProjectMappings([NotNullWhen(true)] out ProjectConstructionMappingsData? projectMappings)
	{
		var __method_name = "Eldeza.Constructions.ClientLogic.ProductConstructionMappingsProvider.TryFindProjectMappings";
		var __arguments = new StringBuilder();
		// TryFindProjectMappings takes no input, so the argument builder stays empty and Arguments
		// logs as an empty string.
		this._logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
		var __watch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			// Per NotNullWhen(true), a true result means projectMappings is non-null, but this
			// wrapper adds no check of its own and relies on the inner provider for that.
			var __result = __item0.TryFindProjectMappings(out projectMappings);
			__watch.Stop();
			this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method_name, __result, __watch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			this._logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
			throw;
		}
	}
}

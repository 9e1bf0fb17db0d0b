/*
 * Decorates an IConcurrentConstructionProductsProvider so that both of its queries are logged.
 * Each call writes a Debug entry with its argument, times the inner call with a stopwatch, and
 * logs the result together with the elapsed milliseconds. If the inner provider throws, a Warning
 * carrying the exception is written and the same exception is rethrown with its stack intact.
 * Apart from the log entries, callers see exactly what the inner provider returns or throws.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Eldeza.Constructions.ClientLogic;
#pragma warning disable CA1502, CA1812, CA1813, CS1591, CS0168, CS0169, IDE0005, IDE1006

[Interceptors.InterceptorProxyClass]
[System.Diagnostics.DebuggerStepThrough]
sealed class CallLoggerForConcurrentConstructionProductsProvider : IConcurrentConstructionProductsProvider
{
	internal CallLoggerForConcurrentConstructionProductsProvider(IConcurrentConstructionProductsProvider __value, ILogger logger)
	{
		Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		__item0 = __value;
	}
	private readonly IConcurrentConstructionProductsProvider __item0; private readonly ILogger _logger;

	public List<ConstructionProduct> GetConstructionProductsExcept(ModelId excludedProductId)
	{
		var __method_name = "Eldeza.Constructions.ClientLogic.ConcurrentConstructionProductsProvider.GetConstructionProductsExcept";
		var __arguments = new StringBuilder();
		// The argument is formatted by string interpolation, so what appears in the log depends on
		// how ModelId renders itself as text.
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId excludedProductId = {excludedProductId} ");
		this._logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
		var __watch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = __item0.GetConstructionProductsExcept(excludedProductId);
			__watch.Stop();
			// The list is handed to the logger as is, and the caller receives that same instance.
			this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method_name, __result, __watch.ElapsedMilliseconds);
			return __result;
		}
		catch (Exception __exception)
		{
			// Elapsed time is not logged on failure, and the bare throw keeps the original stack
			// trace.
			this._logger.Warning("{MethodName} throws {@Exception}", __method_name, __exception);
			throw;
		}
	}

	public bool IsConstructionProduct(ModelId productId)
	{
		var __method_name = "Eldeza.Constructions.ClientLogic.ConcurrentConstructionProductsProvider.IsConstructionProduct";
		var __arguments = new StringBuilder();
		__arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId productId = {productId} ");
		this._logger.Debug("{MethodName} is called {Arguments}", __method_name, __arguments.ToString());
		var __watch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			var __result = __item0.IsConstructionProduct(productId);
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

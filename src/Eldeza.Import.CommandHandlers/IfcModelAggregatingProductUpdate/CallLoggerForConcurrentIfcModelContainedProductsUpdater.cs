/*
 * Puts logging around UpdateOrCreateProductsByIfcGlobalId of an
 * IConcurrentIfcModelContainedProductsUpdater, which returns a Dictionary of products keyed by
 * IfcGuid. All four arguments are interpolated into the call entry. The elapsed time covers only
 * the forwarded call, and the result is logged and returned as it is. Any exception is logged as a
 * Warning and rethrown.
 */
using System;
using System.Collections.Generic;
using Eldeza.IfcStructureBuilding;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIfcModelContainedProductsUpdater
    : IConcurrentIfcModelContainedProductsUpdater
{
/// <summary>
/// Every call is delegated to this instance. Apart from the logger, the wrapper keeps no state of
/// its own.
/// </summary>
private readonly IConcurrentIfcModelContainedProductsUpdater __item0;
private readonly ILogger _logger;
internal CallLoggerForConcurrentIfcModelContainedProductsUpdater(IConcurrentIfcModelContainedProductsUpdater __value, ILogger logger) { Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger)); _logger = logger; __item0 = __value; }
/// <summary>
/// The StringBuilder is filled on every call before _logger.Debug is reached, so the argument
/// formatting runs whatever the logger's level is.
/// </summary>
public Dictionary<IfcGuid, IProduct> UpdateOrCreateProductsByIfcGlobalId(RepositoryWriteAccess writeAccess, IProduct ifcModelAggregatingProduct, ConstantList<IfcComponent> importedComponents, IProduct ifcGraphicProduct) { const string __methodName__ = "Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcModelContainedProductsUpdater.UpdateOrCreateProductsByIfcGlobalId"; System.Text.StringBuilder __formatArguments__ = new(); __formatArguments__.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} "); __formatArguments__.Append($"Eldeza.ModelsRepository.Products.IProduct ifcModelAggregatingProduct = {ifcModelAggregatingProduct} "); __formatArguments__.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.IfcStructureBuilding.IfcComponent> importedComponents = {importedComponents} "); __formatArguments__.Append($"Eldeza.ModelsRepository.Products.IProduct ifcGraphicProduct = {ifcGraphicProduct} "); _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __formatArguments__.ToString()); var __sw__ = System.Diagnostics.Stopwatch.StartNew(); try { var __result__ = __item0.UpdateOrCreateProductsByIfcGlobalId(writeAccess, ifcModelAggregatingProduct, importedComponents, ifcGraphicProduct); __sw__.Stop(); _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds); return __result__; } catch (Exception __ex__) { _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__); throw; } }}

/*
 * Adds call logging around UpdateOrCreateProductInstancesByIfcGlobalId of an
 * IConcurrentIfcModelContainedProductInstancesUpdater. The inputs are formatted into one Debug
 * entry, and the wrapped method runs under a Stopwatch. The wrapper then logs the returned
 * dictionary and the elapsed milliseconds, and hands back that same dictionary object. A thrown
 * exception skips the return entry, is written at Warning level and propagates unchanged.
 */
using System;
using System.Collections.Generic;
using Eldeza.IfcStructureBuilding;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIfcModelContainedProductInstancesUpdater
    : IConcurrentIfcModelContainedProductInstancesUpdater
{
private readonly IConcurrentIfcModelContainedProductInstancesUpdater __item0;
private readonly ILogger _logger;
/// <summary>
/// Both dependencies are checked with Guard null checks. The wrapper holds no other state, so it
/// can forward calls in any order the wrapped updater accepts.
/// </summary>
internal CallLoggerForConcurrentIfcModelContainedProductInstancesUpdater(IConcurrentIfcModelContainedProductInstancesUpdater __value, ILogger logger) { Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger)); _logger = logger; __item0 = __value; }
/// <summary>
/// The ReadOnlyDictionary of products keyed by IfcGuid is logged as fixed text, not by its
/// contents. The constant list of component instances is interpolated into the call entry. The
/// returned Dictionary is passed to the logger as a template value.
/// </summary>
public Dictionary<IfcGuid, IProductInstance> UpdateOrCreateProductInstancesByIfcGlobalId(IProduct ifcModelAggregatingProduct, ConstantList<IfcComponentInstance> importedComponentInstances, ReadOnlyDictionary<IfcGuid, IProduct> ifcModelContainedProductsByGlobalId) { const string __methodName__ = "Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcModelContainedProductInstancesUpdater.UpdateOrCreateProductInstancesByIfcGlobalId"; System.Text.StringBuilder __formatArguments__ = new(); __formatArguments__.Append($"Eldeza.ModelsRepository.Products.IProduct ifcModelAggregatingProduct = {ifcModelAggregatingProduct} "); __formatArguments__.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.IfcStructureBuilding.IfcComponentInstance> importedComponentInstances = {importedComponentInstances} "); __formatArguments__.Append("Prisarix.Collections.WriteProtected.ReadOnly.Dictionary.ReadOnlyDictionary<Eldeza.ModelsRepository.DataProvider.IfcGuid, Eldeza.ModelsRepository.Products.IProduct> ifcModelContainedProductsByGlobalId = RefLike type without ToString() method "); _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __formatArguments__.ToString()); var __sw__ = System.Diagnostics.Stopwatch.StartNew(); try { var __result__ = __item0.UpdateOrCreateProductInstancesByIfcGlobalId(ifcModelAggregatingProduct, importedComponentInstances, ifcModelContainedProductsByGlobalId); __sw__.Stop(); _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds); return __result__; } catch (Exception __ex__) { _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__); throw; } }}

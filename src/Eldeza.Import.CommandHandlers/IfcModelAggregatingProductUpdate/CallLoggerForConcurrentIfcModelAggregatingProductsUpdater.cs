/*
 * Wraps an IConcurrentIfcModelAggregatingProductsUpdater so that every call to
 * TryUpdateOrCreateAggregatingProductsByIfcProjectId is logged, timed and then passed unchanged to
 * the wrapped updater. Before the call it writes one Debug entry with a fixed method name and the
 * text form of each input argument. After a normal return it writes a second Debug entry with the
 * boolean result and the elapsed milliseconds. If the wrapped call throws, the exception is logged
 * as a Warning and rethrown, so callers see the same behaviour as without the wrapper.
 */
using System;
using Eldeza.Functional;
using Eldeza.IfcStructureBuilding;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIfcModelAggregatingProductsUpdater
    : IConcurrentIfcModelAggregatingProductsUpdater
{
private readonly IConcurrentIfcModelAggregatingProductsUpdater __item0;
private readonly ILogger _logger;
internal CallLoggerForConcurrentIfcModelAggregatingProductsUpdater(IConcurrentIfcModelAggregatingProductsUpdater __value, ILogger logger) { Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger)); _logger = logger; __item0 = __value; }
/// <summary>
/// The wrapped call sets the out list directly, and the list appears in neither log entry. The
/// logged method name is a string constant, so it does not change if the interface method is
/// renamed. throw; rethrows the exception without resetting its stack trace.
/// </summary>
public bool TryUpdateOrCreateAggregatingProductsByIfcProjectId(RepositoryWriteAccess writeAccess, string ifcModelName, ImportedIfcProjectId importedIfcProjectId, IfcModelStructure ifcModelStructure, IErrorsCollector errorsCollector, out ConstantList<IProduct> aggregatingProducts) { const string __methodName__ = "Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcModelAggregatingProductsUpdater.TryUpdateOrCreateAggregatingProductsByIfcProjectId"; System.Text.StringBuilder __formatArguments__ = new(); __formatArguments__.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} "); __formatArguments__.Append($"string ifcModelName = {ifcModelName} "); __formatArguments__.Append($"Eldeza.ModelsRepository.DataProvider.ImportedIfcProjectId importedIfcProjectId = {importedIfcProjectId} "); __formatArguments__.Append($"Eldeza.IfcStructureBuilding.IfcModelStructure ifcModelStructure = {ifcModelStructure} "); __formatArguments__.Append($"Eldeza.Utils.IErrorsCollector errorsCollector = {errorsCollector} "); _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __formatArguments__.ToString()); var __sw__ = System.Diagnostics.Stopwatch.StartNew(); try { var __result__ = __item0.TryUpdateOrCreateAggregatingProductsByIfcProjectId(writeAccess, ifcModelName, importedIfcProjectId, ifcModelStructure, errorsCollector, out aggregatingProducts); __sw__.Stop(); _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds); return __result__; } catch (Exception __ex__) { _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__); throw; } }}

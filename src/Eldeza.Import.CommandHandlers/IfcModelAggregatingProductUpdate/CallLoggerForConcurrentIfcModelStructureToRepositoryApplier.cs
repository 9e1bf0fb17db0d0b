/*
 * Wraps an IConcurrentIfcModelStructureToRepositoryApplier so that
 * UpdateOrCreateAggregatingProducts is logged and timed around the forwarded call. The import
 * info, the write access and the optional construction root source are written in the Debug call
 * entry. The boolean result and the elapsed milliseconds follow in a second Debug entry. The
 * wrapped applier fills both out values, the error messages and the aggregating products, and
 * neither is logged. Diagnosing a false result therefore needs the returned messages rather than
 * this log. Exceptions are logged as Warnings and rethrown.
 */
using System;
using System.Collections.Generic;
using Eldeza.Functional;
using Eldeza.Import.Commands;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIfcModelStructureToRepositoryApplier
    : IConcurrentIfcModelStructureToRepositoryApplier
{
private readonly IConcurrentIfcModelStructureToRepositoryApplier __item0;
private readonly ILogger _logger;
/// <summary>
/// Both arguments pass Guard null checks before they are stored in the readonly fields.
/// </summary>
internal CallLoggerForConcurrentIfcModelStructureToRepositoryApplier(IConcurrentIfcModelStructureToRepositoryApplier __value, ILogger logger) { Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger)); _logger = logger; __item0 = __value; }
/// <summary>
/// Both out parameters are passed straight through, so the caller receives exactly the references
/// the wrapped applier assigns. If the applier throws, the method exits through the rethrow and no
/// result entry is written.
/// </summary>
public bool UpdateOrCreateAggregatingProducts(ImportIfcModelInfo importIfcModelInfo, RepositoryWriteAccess writeAccess, Optional<IfcModelConstructionRootSource> ifcModelConstructionRootSource, out IReadOnlyList<string> errorMessages, out ConstantList<IProduct> ifcAggregatingProducts) { const string __methodName__ = "Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcModelStructureToRepositoryApplier.UpdateOrCreateAggregatingProducts"; System.Text.StringBuilder __formatArguments__ = new(); __formatArguments__.Append($"Eldeza.Import.Commands.ImportIfcModelInfo importIfcModelInfo = {importIfcModelInfo} "); __formatArguments__.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} "); __formatArguments__.Append($"Eldeza.Functional.Optional<Eldeza.Import.Commands.IfcModelConstructions.IfcModelConstructionRootSource> ifcModelConstructionRootSource = {ifcModelConstructionRootSource} "); _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __formatArguments__.ToString()); var __sw__ = System.Diagnostics.Stopwatch.StartNew(); try { var __result__ = __item0.UpdateOrCreateAggregatingProducts(importIfcModelInfo, writeAccess, ifcModelConstructionRootSource, out errorMessages, out ifcAggregatingProducts); __sw__.Stop(); _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds); return __result__; } catch (Exception __ex__) { _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__); throw; } }}

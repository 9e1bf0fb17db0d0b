/*
 * Logs and times each call to TryUpdateConstructionRootAndBindings of an
 * IConcurrentIfcModelConstructionsUpdater, then forwards the call unchanged to the instance given
 * at construction. The call entry and the return entry are written at Debug level. The return
 * entry carries the boolean result and the time measured by a Stopwatch that starts just before
 * the call is forwarded. Exceptions from the wrapped updater are logged at Warning level and
 * rethrown with throw;, which keeps their original stack trace.
 */
using System;
using Eldeza.Functional;
using Eldeza.Import.CommandHandlers.IfcConstructions;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIfcModelConstructionsUpdater
    : IConcurrentIfcModelConstructionsUpdater
{
private readonly IConcurrentIfcModelConstructionsUpdater __item0;
private readonly ILogger _logger;
/// <summary>
/// Both dependencies go through Guard null checks before they are stored, and both stay fixed for
/// the lifetime of the wrapper.
/// </summary>
internal CallLoggerForConcurrentIfcModelConstructionsUpdater(IConcurrentIfcModelConstructionsUpdater __value, ILogger logger) { Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger)); _logger = logger; __item0 = __value; }
/// <summary>
/// The containments list is the only argument whose value is not printed. A fixed text is appended
/// in its place, so its contents never reach the log. writeAccess, the product, the Optional root
/// choice and the collector are formatted by string interpolation.
/// </summary>
public bool TryUpdateConstructionRootAndBindings(RepositoryWriteAccess writeAccess, IProduct aggregatingProduct, ReadOnlyList<ImportedObjectConstructionContainment> importedObjectContainments, Optional<ImportedConstructionRootChoice> rootChoice, IErrorsCollector errorsCollector) { const string __methodName__ = "Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcModelConstructionsUpdater.TryUpdateConstructionRootAndBindings"; System.Text.StringBuilder __formatArguments__ = new(); __formatArguments__.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess writeAccess = {writeAccess} "); __formatArguments__.Append($"Eldeza.ModelsRepository.Products.IProduct aggregatingProduct = {aggregatingProduct} "); __formatArguments__.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.Import.CommandHandlers.IfcConstructions.ImportedObjectConstructionContainment> importedObjectContainments = RefLike type without ToString() method "); __formatArguments__.Append($"Eldeza.Functional.Optional<Eldeza.Import.CommandHandlers.IfcConstructions.ImportedConstructionRootChoice> rootChoice = {rootChoice} "); __formatArguments__.Append($"Eldeza.Utils.IErrorsCollector errorsCollector = {errorsCollector} "); _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __formatArguments__.ToString()); var __sw__ = System.Diagnostics.Stopwatch.StartNew(); try { var __result__ = __item0.TryUpdateConstructionRootAndBindings(writeAccess, aggregatingProduct, importedObjectContainments, rootChoice, errorsCollector); __sw__.Stop(); _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds); return __result__; } catch (Exception __ex__) { _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__); throw; } }}

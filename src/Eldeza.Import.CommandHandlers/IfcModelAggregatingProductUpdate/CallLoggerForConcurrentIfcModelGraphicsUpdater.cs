/*
 * Logs and times the two void methods of an IConcurrentIfcModelGraphicsUpdater. One takes a
 * product, its IfcGraphicShells and a graphic product; the other takes a constant list of
 * IfcProductInstanceGraphics. Each method builds the argument text, writes a Debug call entry,
 * forwards the call to the wrapped updater under a Stopwatch, and writes a Debug entry with the
 * elapsed milliseconds. When an exception occurs, only a Warning entry with the exception is
 * written before it is rethrown, so no elapsed time is logged for failed calls.
 */
using System;
using Eldeza.IfcStructureBuilding;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentIfcModelGraphicsUpdater
    : IConcurrentIfcModelGraphicsUpdater
{
private readonly IConcurrentIfcModelGraphicsUpdater __item0;
private readonly ILogger _logger;
/// <summary>
/// The wrapped updater and the logger are checked with Guard null checks and then kept for the
/// whole lifetime of the wrapper.
/// </summary>
internal CallLoggerForConcurrentIfcModelGraphicsUpdater(IConcurrentIfcModelGraphicsUpdater __value, ILogger logger) { Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger)); _logger = logger; __item0 = __value; }
/// <summary>
/// ifcGraphicProduct is a second IProduct passed alongside the product being updated. Both are
/// logged by their interpolated text and forwarded in the same order.
/// </summary>
public void UpdateProductGraphics(IProduct productToUpdate, IfcGraphicShells componentGraphicShells, IProduct ifcGraphicProduct) { const string __methodName__ = "Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcModelGraphicsUpdater.UpdateProductGraphics"; System.Text.StringBuilder __formatArguments__ = new(); __formatArguments__.Append($"Eldeza.ModelsRepository.Products.IProduct productToUpdate = {productToUpdate} "); __formatArguments__.Append($"Eldeza.IfcStructureBuilding.IfcGraphicShells componentGraphicShells = {componentGraphicShells} "); __formatArguments__.Append($"Eldeza.ModelsRepository.Products.IProduct ifcGraphicProduct = {ifcGraphicProduct} "); _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __formatArguments__.ToString()); var __sw__ = System.Diagnostics.Stopwatch.StartNew(); try { __item0.UpdateProductGraphics(productToUpdate, componentGraphicShells, ifcGraphicProduct); __sw__.Stop(); _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds); } catch (Exception __ex__) { _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__); throw; } }
/// <summary>
/// This method has a single argument, the whole constant list, so its call entry holds one
/// formatted value.
/// </summary>
public void UpdateProductInstancesGraphics(ConstantList<IfcProductInstanceGraphics> productInstancesGraphics) { const string __methodName__ = "Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcModelGraphicsUpdater.UpdateProductInstancesGraphics"; System.Text.StringBuilder __formatArguments__ = new(); __formatArguments__.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.IfcProductInstanceGraphics> productInstancesGraphics = {productInstancesGraphics} "); _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __formatArguments__.ToString()); var __sw__ = System.Diagnostics.Stopwatch.StartNew(); try { __item0.UpdateProductInstancesGraphics(productInstancesGraphics); __sw__.Stop(); _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds); } catch (Exception __ex__) { _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__); throw; } }}

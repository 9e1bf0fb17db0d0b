/*
 * Wraps an IConcurrentIfcModelFamiliesUpdater with call logging for its two methods,
 * UpdateProductFamilies and UpdateProductInstanceFamilies. Both follow the same steps. Each
 * argument's text is appended to a StringBuilder, and a Debug entry is written with a fixed method
 * name. The forwarded call is then timed with a Stopwatch, and a second Debug entry records the
 * elapsed milliseconds. Because both methods are void, the return entry uses a template with no
 * return value. Exceptions from the wrapped updater are logged at Warning level and rethrown.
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
internal sealed class CallLoggerForConcurrentIfcModelFamiliesUpdater
    : IConcurrentIfcModelFamiliesUpdater
{
private readonly IConcurrentIfcModelFamiliesUpdater __item0;
private readonly ILogger _logger;
/// <summary>
/// Both arguments go through Guard null checks before they are stored. The logger is shared by both
/// logged methods.
/// </summary>
internal CallLoggerForConcurrentIfcModelFamiliesUpdater(IConcurrentIfcModelFamiliesUpdater __value, ILogger logger) { Guard.ThrowIf.Argument.IsNull(__value, nameof(__value)); Guard.ThrowIf.Argument.IsNull(logger, nameof(logger)); _logger = logger; __item0 = __value; }
/// <summary>
/// The product and the constant list of component families are logged by interpolation and passed
/// on unchanged. Any change to the product therefore happens inside the wrapped updater.
/// </summary>
public void UpdateProductFamilies(IProduct productToUpdate, ConstantList<IfcComponentFamily> componentFamilies) { const string __methodName__ = "Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcModelFamiliesUpdater.UpdateProductFamilies"; System.Text.StringBuilder __formatArguments__ = new(); __formatArguments__.Append($"Eldeza.ModelsRepository.Products.IProduct productToUpdate = {productToUpdate} "); __formatArguments__.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.IfcStructureBuilding.IfcComponentFamily> componentFamilies = {componentFamilies} "); _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __formatArguments__.ToString()); var __sw__ = System.Diagnostics.Stopwatch.StartNew(); try { __item0.UpdateProductFamilies(productToUpdate, componentFamilies); __sw__.Stop(); _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds); } catch (Exception __ex__) { _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__); throw; } }
/// <summary>
/// This mirrors the product variant but takes a single product instance and its instance families.
/// Its method-name constant differs only in the last segment, which is how the two calls are told
/// apart in the log.
/// </summary>
public void UpdateProductInstanceFamilies(IProductInstance productInstanceToUpdate, ConstantList<IfcComponentInstanceFamily> instanceFamilies) { const string __methodName__ = "Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate.ConcurrentIfcModelFamiliesUpdater.UpdateProductInstanceFamilies"; System.Text.StringBuilder __formatArguments__ = new(); __formatArguments__.Append($"Eldeza.ModelsRepository.Products.IProductInstance productInstanceToUpdate = {productInstanceToUpdate} "); __formatArguments__.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.IfcStructureBuilding.IfcComponentInstanceFamily> instanceFamilies = {instanceFamilies} "); _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __formatArguments__.ToString()); var __sw__ = System.Diagnostics.Stopwatch.StartNew(); try { __item0.UpdateProductInstanceFamilies(productInstanceToUpdate, instanceFamilies); __sw__.Stop(); _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds); } catch (Exception __ex__) { _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__); throw; } }}

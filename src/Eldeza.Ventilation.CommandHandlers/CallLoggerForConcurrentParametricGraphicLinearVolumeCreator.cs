/*
 * Logs calls to a parametric graphic linear-volume creator by wrapping a single
 * IConcurrentGraphicLinearVolumeCreator and forwarding each of its three methods unchanged. Every
 * method builds an argument text, writes a Debug entry and times the wrapped call with a
 * Stopwatch. It then logs the returned value with the elapsed milliseconds and returns it; an
 * exception is logged as a Warning and rethrown. The wrapper keeps no state beyond the wrapped
 * creator and logger, so any required order of Support, CreateLinearVolume and
 * TryConfigureAutoCutGraphic is left to the wrapped object.
 */
using System;
using System.Diagnostics;
using Eldeza.Ventilation.Commands;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using System.Text;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Ventilation.CommandHandlers;

/// <summary>
/// DebuggerStepThrough lets the debugger pass over this logging layer and stop in the wrapped
/// creator instead.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentParametricGraphicLinearVolumeCreator : IConcurrentGraphicLinearVolumeCreator
{
    private readonly IConcurrentGraphicLinearVolumeCreator __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are checked with ThrowIf.Argument.IsNull before any field is set, and the
    /// internal constructor means only code in this assembly can build the wrapper.
    /// </summary>
    internal CallLoggerForConcurrentParametricGraphicLinearVolumeCreator(IConcurrentGraphicLinearVolumeCreator __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool Support(CreateLinearVolumeCommand input, IRepositoryReadAccess access)
    {
        // The logged name points at the parametric implementation, which keeps its entries apart
        // from those of the other creators sharing this interface.
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentParametricGraphicLinearVolumeCreator.Support";

        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.Ventilation.Commands.CreateLinearVolumeCommand input = {input} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess access = {access} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, stringBuilder.ToString());

        var __sw = Stopwatch.StartNew();
        try
        {
            var __result = __item0.Support(input, access);

            __sw.Stop();

            // For Support the logged return value is the bool itself, e.g. "returns False for 3
            // ms" when the wrapped creator declines the command.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __ex)
        {
            // The exception is logged whole and then rethrown with a bare throw, so the caller's
            // handling and the stack trace stay as they would be without logging.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }

    public IFallibleCommandOutput<EmptyOutput> CreateLinearVolume(CreateLinearVolumeCommand input, RepositoryWriteAccess access, IProduct product)
    {
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentParametricGraphicLinearVolumeCreator.CreateLinearVolume";

        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.Ventilation.Commands.CreateLinearVolumeCommand input = {input} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access = {access} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, stringBuilder.ToString());

        var __sw = Stopwatch.StartNew();
        try
        {
            var __result = __item0.CreateLinearVolume(input, access, product);

            __sw.Stop();

            // The fallible output is logged in its text form and returned as the same reference,
            // so the caller still receives the original object.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }

    public IFallibleCommandOutput<EmptyOutput> TryConfigureAutoCutGraphic(RepositoryWriteAccess access, IProductInstance graphicProductInstance, Eldeza.ModelsRepository.PredefinedFamilies.ProductPredefinedFamily<ILinearVolume> volumeFamily)
    {
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentParametricGraphicLinearVolumeCreator.TryConfigureAutoCutGraphic";

        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access = {access} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProductInstance graphicProductInstance = {graphicProductInstance} ");
        // The generic family type is written with full names, so the argument label shows
        // ILinearVolume as its element type.
        stringBuilder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.ProductPredefinedFamily<Eldeza.ModelsRepository.BasicData.ILinearVolume> volumeFamily = {volumeFamily} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, stringBuilder.ToString());

        var __sw = Stopwatch.StartNew();
        try
        {
            var __result = __item0.TryConfigureAutoCutGraphic(access, graphicProductInstance, volumeFamily);

            __sw.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
}

/*
 * Logs calls to a static graphic linear-volume creator, forwarding Support, CreateLinearVolume and
 * TryConfigureAutoCutGraphic to one wrapped IConcurrentGraphicLinearVolumeCreator. Each method
 * records its arguments at Debug level, measures the wrapped call with a Stopwatch, and logs the
 * result with the elapsed milliseconds before returning it unchanged. Any exception is written as
 * a Warning and rethrown. Only the wrapped creator and the logger are held, both readonly, so no
 * state carries from one call to the next.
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
/// Because of DebuggerStepThrough, stepping into a call skips this code and goes straight to the
/// wrapped creator.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentStaticGraphicLinearVolumeCreator : IConcurrentGraphicLinearVolumeCreator
{
    private readonly IConcurrentGraphicLinearVolumeCreator __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// The constructor is internal, and both arguments pass ThrowIf.Argument.IsNull checks before
    /// the logger and wrapped creator are stored.
    /// </summary>
    internal CallLoggerForConcurrentStaticGraphicLinearVolumeCreator(IConcurrentGraphicLinearVolumeCreator __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool Support(CreateLinearVolumeCommand input, IRepositoryReadAccess access)
    {
        // The constant names the static implementation's method, so log entries from this wrapper
        // can be told apart from the parametric and default ones.
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentStaticGraphicLinearVolumeCreator.Support";

        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.Ventilation.Commands.CreateLinearVolumeCommand input = {input} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess access = {access} ");

        // The argument text holds each parameter as "type name = value" followed by a space, e.g.
        // two arguments give two such segments in one string.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, stringBuilder.ToString());

        var __sw = Stopwatch.StartNew();
        try
        {
            var __result = __item0.Support(input, access);

            __sw.Stop();

            // Support logs a plain bool result, e.g. "returns True for 0 ms" when the wrapped call
            // finishes in under a millisecond.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __ex)
        {
            // On the failure path no elapsed time is logged, and throw rethrows the same exception
            // object with its original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }

    public IFallibleCommandOutput<EmptyOutput> CreateLinearVolume(CreateLinearVolumeCommand input, RepositoryWriteAccess access, IProduct product)
    {
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentStaticGraphicLinearVolumeCreator.CreateLinearVolume";

        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.Ventilation.Commands.CreateLinearVolumeCommand input = {input} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access = {access} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, stringBuilder.ToString());

        var __sw = Stopwatch.StartNew();
        try
        {
            // The returned output is not inspected here; it goes to the log as text and back to
            // the caller unchanged.
            var __result = __item0.CreateLinearVolume(input, access, product);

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

    public IFallibleCommandOutput<EmptyOutput> TryConfigureAutoCutGraphic(RepositoryWriteAccess access, IProductInstance graphicProductInstance, Eldeza.ModelsRepository.PredefinedFamilies.ProductPredefinedFamily<ILinearVolume> volumeFamily)
    {
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentStaticGraphicLinearVolumeCreator.TryConfigureAutoCutGraphic";

        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access = {access} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProductInstance graphicProductInstance = {graphicProductInstance} ");
        // The volume family is interpolated with its ToString text, and an argument that is null
        // leaves the text after "=" empty.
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

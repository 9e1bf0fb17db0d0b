/*
 * Wraps one object that implements both the default and the general concurrent graphic
 * linear-volume creator interfaces, and logs each call made through it. Each of the three public
 * methods works the same way. It builds a text of its arguments and writes it at Debug level,
 * times the forwarded call with a Stopwatch, then logs the result with the elapsed milliseconds
 * and returns it unchanged. An exception is logged as a Warning and rethrown. The only state is
 * the wrapped object and the logger, both set once in the constructor.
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
/// DebuggerStepThrough makes the debugger step over these members, so stepping into a call lands in
/// the wrapped implementation rather than in the logging code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDefaultGraphicLinearVolumeCreator : IConcurrentDefaultGraphicLinearVolumeCreator, IConcurrentGraphicLinearVolumeCreator
{
    private readonly IConcurrentDefaultGraphicLinearVolumeCreator __item0;
    private readonly IConcurrentGraphicLinearVolumeCreator __item1;
    private readonly ILogger _logger;

    /// <summary>
    /// __value is typed as object because it has to satisfy two interfaces at once; each cast below
    /// throws InvalidCastException if it lacks either one, so the wrapped type must implement both.
    /// </summary>
    internal CallLoggerForConcurrentDefaultGraphicLinearVolumeCreator(object __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentDefaultGraphicLinearVolumeCreator)__value;
        __item1 = (IConcurrentGraphicLinearVolumeCreator)__value;
    }

    public bool Support(CreateLinearVolumeCommand input, IRepositoryReadAccess access)
    {
        // The logged name is the wrapped type's full method name, not this wrapper's, so a log
        // search by the implementation's name finds these entries.
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentDefaultGraphicLinearVolumeCreator.Support";

        var stringBuilder = new StringBuilder();
        // Each argument is rendered by string interpolation and followed by a trailing space; a
        // null argument renders as empty text, e.g. a null access gives "... access =  ".
        stringBuilder.Append($"Eldeza.Ventilation.Commands.CreateLinearVolumeCommand input = {input} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess access = {access} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, stringBuilder.ToString());

        // Timing starts only after the entry log is written, so the elapsed milliseconds cover
        // just the forwarded call.
        var __sw = Stopwatch.StartNew();
        try
        {
            // All three methods forward through __item1, the general creator view of the wrapped
            // object.
            var __result = __item1.Support(input, access);

            __sw.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __ex)
        {
            // A failure is logged with no elapsed time; the bare throw rethrows the original
            // exception with its stack trace, so callers see the same error they would without the
            // wrapper.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }

    public IFallibleCommandOutput<EmptyOutput> CreateLinearVolume(CreateLinearVolumeCommand input, RepositoryWriteAccess access, IProduct product)
    {
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentDefaultGraphicLinearVolumeCreator.CreateLinearVolume";

        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.Ventilation.Commands.CreateLinearVolumeCommand input = {input} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access = {access} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, stringBuilder.ToString());

        var __sw = Stopwatch.StartNew();
        try
        {
            // The caller gets back the same reference the wrapped creator returned; only its text
            // form goes to the log.
            var __result = __item1.CreateLinearVolume(input, access, product);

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
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentDefaultGraphicLinearVolumeCreator.TryConfigureAutoCutGraphic";

        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access = {access} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProductInstance graphicProductInstance = {graphicProductInstance} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.PredefinedFamilies.ProductPredefinedFamily<Eldeza.ModelsRepository.BasicData.ILinearVolume> volumeFamily = {volumeFamily} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, stringBuilder.ToString());

        var __sw = Stopwatch.StartNew();
        try
        {
            var __result = __item1.TryConfigureAutoCutGraphic(access, graphicProductInstance, volumeFamily);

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

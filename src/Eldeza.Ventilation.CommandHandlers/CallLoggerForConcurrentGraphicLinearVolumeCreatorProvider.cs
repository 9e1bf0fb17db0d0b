/*
 * Logs calls to a concurrent graphic linear-volume creator provider while passing them through
 * unchanged. TryProvide records its two inputs at Debug level, times the wrapped call, logs the
 * boolean outcome with the elapsed milliseconds, and logs and rethrows any exception.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Ventilation.Commands;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using System.Text;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Ventilation.CommandHandlers;

[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentGraphicLinearVolumeCreatorProvider : IConcurrentGraphicLinearVolumeCreatorProvider
{
    private readonly IConcurrentGraphicLinearVolumeCreatorProvider __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// This wrapper takes the provider interface directly rather than an object, so no cast can
    /// fail while it is constructed.
    /// </summary>
    internal CallLoggerForConcurrentGraphicLinearVolumeCreatorProvider(IConcurrentGraphicLinearVolumeCreatorProvider __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool TryProvide(CreateLinearVolumeCommand input, RepositoryWriteAccess access, [MaybeNullWhen(false)] out IConcurrentGraphicLinearVolumeCreator graphicLinearVolumeCreator)
    {
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentGraphicLinearVolumeCreatorProvider.TryProvide";

        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.Ventilation.Commands.CreateLinearVolumeCommand input = {input} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access = {access} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, stringBuilder.ToString());

        var __sw = Stopwatch.StartNew();
        try
        {
            // The wrapped provider assigns the out creator directly, and the creator itself is
            // never logged. Under MaybeNullWhen(false) it may be null whenever false is returned,
            // so callers must check the result before using it.
            var __result = __item0.TryProvide(input, access, out graphicLinearVolumeCreator);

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

/*
 * Wraps an object that implements both the non-generic concurrent repository command handler
 * interface and the one specific to UpdateLinearVolumeCommand, and logs its TryHandle calls. Each
 * call is logged with its command at Debug level, timed, and forwarded. The boolean result is
 * logged with the elapsed milliseconds, and exceptions are logged as Warnings and rethrown.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Interceptors;
using System.Diagnostics;
using System.Text;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.Ventilation.Commands;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.CommandHandlers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentUpdateLinearVolumeCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, UpdateLinearVolumeCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, UpdateLinearVolumeCommand> __item1;
    private readonly ILogger _logger;

    /// <summary>
    /// __value must implement both handler interfaces, or one of the casts below throws
    /// InvalidCastException during construction.
    /// </summary>
    internal CallLoggerForConcurrentUpdateLinearVolumeCommandHandler(object __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, UpdateLinearVolumeCommand>)__value;
    }

    public bool TryHandle(UpdateLinearVolumeCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentUpdateLinearVolumeCommandHandler.TryHandle";

        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.Ventilation.Commands.UpdateLinearVolumeCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, stringBuilder.ToString());

        var __sw = Stopwatch.StartNew();
        try
        {
            // TryHandle goes through __item1, the generic view. The wrapped handler sets the out
            // output, which is not logged and may be null when false is returned.
            var __result = __item1.TryHandle(input, out output);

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

/*
 * Wraps a rotate-around-connection-point command handler so that each TryHandle call is logged at
 * Debug with its argument, its boolean result and its run time, and at Warning when it throws. The
 * constructor receives the wrapped handler as a plain object and casts it to the handler
 * interfaces this proxy implements. TryHandle then forwards the command and the out parameter
 * unchanged, so callers see the inner handler's result and exceptions.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Editor.Basic.Events.Rotating;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Rotating;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentRotateAroundConnectionPointReactor
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, RotateAroundConnectionPointCommand>,
        IConcurrentRepositoryCommandHandler
{
    readonly IConcurrentRepositoryCommandHandler __item0;

    readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, RotateAroundConnectionPointCommand>
        __item1;

    readonly ILogger _logger;

    /// <summary>
    /// If the object lacks either handler interface, a cast throws InvalidCastException here, so a
    /// wrongly typed handler fails at construction rather than on its first call.
    /// </summary>
    internal CallLoggerForConcurrentRotateAroundConnectionPointReactor(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 =
            (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>,
                RotateAroundConnectionPointCommand>)
            __value;
    }

    public bool TryHandle(RotateAroundConnectionPointCommand input,
        [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        // The logged name is that of the wrapped reactor, not of this proxy, so the entries read
        // as if the reactor logged itself.
        var methodName =
            "Eldeza.Editor.Basic.Reactors.Rotating.ConcurrentRotateAroundConnectionPointReactor.TryHandle";
        var __stringBuilder = new StringBuilder();
        // The argument text comes from the command's ToString and is built even when Debug output
        // is switched off.
        __stringBuilder.Append($"Eldeza.Editor.Basic.Events.Rotating.RotateAroundConnectionPointCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, __stringBuilder.ToString());

        try
        {
            var startedAt = Stopwatch.StartNew();
            var __result = __item1.TryHandle(input, out output);
            startedAt.Stop();
            // ElapsedMilliseconds counts whole milliseconds, so a call taking 2.7 ms is logged as
            // 2.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result,
                startedAt.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the same exception with its original stack trace.
            throw;
        }
    }
}

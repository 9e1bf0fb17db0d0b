/*
 * Logging proxy for the handler that applies a set-table-template command. It records the command
 * text at Debug on entry, then forwards the command with its out parameter untouched. Once the
 * inner handler returns, it logs the result and the elapsed whole milliseconds, and returns that
 * same result. If the inner handler throws, the exception is written at Warning and rethrown as
 * is.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Editor.Basic.Events.Tables;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Tables;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSetTableTemplateCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, SetTableTemplateCommand>,
        IConcurrentRepositoryCommandHandler
{
    readonly IConcurrentRepositoryCommandHandler __item0;
    readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, SetTableTemplateCommand>
        __item1;
    readonly ILogger _logger;

    /// <summary>
    /// __value is cast to both handler interfaces; an object missing either one makes construction
    /// fail with InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentSetTableTemplateCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, SetTableTemplateCommand>)__value;
    }

    public bool TryHandle(SetTableTemplateCommand input,
        [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        var methodName = "Eldeza.Editor.Basic.Reactors.Tables.ConcurrentSetTableTemplateCommandHandler.TryHandle";
        var __stringBuilder = new StringBuilder();
        // The argument text uses the command's ToString and is built eagerly, even when Debug
        // entries are discarded.
        __stringBuilder.Append($"Eldeza.Editor.Basic.Events.Tables.SetTableTemplateCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, __stringBuilder.ToString());

        try
        {
            var startedAt = Stopwatch.StartNew();
            var __result = __item1.TryHandle(input, out output);
            startedAt.Stop();
            // ElapsedMilliseconds is truncated to whole milliseconds, so a 0.4 ms call is logged
            // as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result,
                startedAt.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Rethrowing after logging leaves error handling to the caller, as if the proxy were
            // absent.
            throw;
        }
    }
}

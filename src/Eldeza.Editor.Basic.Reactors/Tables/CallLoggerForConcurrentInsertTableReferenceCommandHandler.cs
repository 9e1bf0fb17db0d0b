/*
 * Adds call logging around the handler for insert-table-reference commands. Before forwarding, it
 * writes a Debug entry with the command's text. After the inner TryHandle returns, it writes a
 * second Debug entry with the boolean result and the elapsed time in whole milliseconds. A thrown
 * exception gets a Warning entry and is rethrown, so callers observe the same behaviour as without
 * the proxy.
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
internal sealed class CallLoggerForConcurrentInsertTableReferenceCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, InsertTableReferenceCommand>,
        IConcurrentRepositoryCommandHandler
{
    readonly IConcurrentRepositoryCommandHandler __item0;
    readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, InsertTableReferenceCommand>
        __item1;
    readonly ILogger _logger;

    /// <summary>
    /// Both casts run against the same object, so __value must implement the generic and the
    /// non-generic handler interface or construction throws InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentInsertTableReferenceCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, InsertTableReferenceCommand>)__value;
    }

    public bool TryHandle(InsertTableReferenceCommand input,
        [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        var methodName = "Eldeza.Editor.Basic.Reactors.Tables.ConcurrentInsertTableReferenceCommandHandler.TryHandle";
        var __stringBuilder = new StringBuilder();
        // The command is rendered through its ToString, and the text is built whether or not Debug
        // logging is enabled.
        __stringBuilder.Append($"Eldeza.Editor.Basic.Events.Tables.InsertTableReferenceCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, __stringBuilder.ToString());

        try
        {
            var startedAt = Stopwatch.StartNew();
            // The stopwatch measures only this inner call; building the log text is not counted.
            var __result = __item1.TryHandle(input, out output);
            startedAt.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result,
                startedAt.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace of the inner handler's exception.
            throw;
        }
    }
}

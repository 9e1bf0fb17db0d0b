/*
 * Logs and times calls to a handler of MoveDocumentationSetViewCommand that returns a fallible
 * result with empty content. The constructor casts the given object to the non-generic and generic
 * handler interfaces and keeps the logger. TryHandle builds a text form of the command and logs it
 * at Debug level. It times the delegated call and logs the result with the elapsed milliseconds.
 * On an exception it logs a Warning and rethrows, so behaviour seen by callers stays that of the
 * inner handler.
 */
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using System.Diagnostics.CodeAnalysis;
namespace Eldeza.Editor.Basic.Reactors.Documentation;
/// <summary>
/// With DebuggerStepThrough, stepping into this proxy in the debugger carries straight on into the
/// wrapped handler.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentMoveDocumentationSetViewCommandHandler :
        global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.
        MoveDocumentationSetViewCommand>
{
    /// <summary>
    /// The same object as __item1, seen through the non-generic handler interface.
    /// </summary>
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler __item0;
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.
        MoveDocumentationSetViewCommand> __item1;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// A handler object that lacks either interface makes one of the casts throw
    /// InvalidCastException, so construction fails.
    /// </summary>
    internal CallLoggerForConcurrentMoveDocumentationSetViewCommandHandler(object __value,
        Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.
            IsNull(__value, "__value");
        Guard.ThrowIf.Argument.
            IsNull(logger, "logger");
        _logger = logger;
        __item0 =
            (global::Eldeza.RepositoryCommands.Handlers.Base.
                IConcurrentRepositoryCommandHandler)__value;
        __item1 =
            (global::Eldeza.RepositoryCommands.Handlers.Base.
                IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
                    IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
                global::Eldeza.Editor.Basic.Events.Documentation.
                MoveDocumentationSetViewCommand>)__value;
    }
    public
        bool
        TryHandle
        (global::Eldeza.Editor.Basic.Events.Documentation.MoveDocumentationSetViewCommand input,
        [global::System.Diagnostics.CodeAnalysis.
            MaybeNullWhen(false)]
         out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.
            RepositoryCommands.Base.EmptyOutput> output)
    {
        // Hard-coded to the wrapped handler's method name, not this class, so the entries match
        // the inner handler.
        var __logMethodName =
            "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentMoveDocumentationSetViewCommandHandler.TryHandle";
        var __logSb =
            new StringBuilder();
        __logSb.
            Append($"Eldeza.Editor.Basic.Events.Documentation.MoveDocumentationSetViewCommand input = {input} ");
        _logger.
            Debug("{MethodName} is called {Arguments}", __logMethodName, __logSb.
                ToString());
        // Measures only the inner TryHandle, since it starts after the call has been logged.
        var __logStart =
            Stopwatch.
                StartNew();
        try
        {
            // The inner handler decides both result and output; the proxy passes them on and logs
            // only result.
            var result =
                __item1.
                    TryHandle(input, out output);
            // Whole milliseconds only: a call of 0.4 ms logs as 0.
            __logStart.
                Stop();
            _logger.
                Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                __logMethodName, result, __logStart.
                    ElapsedMilliseconds);
            return result;
        }
        catch (Exception __exception)
        {
            _logger.
                Warning("{MethodName} throws {@Exception}", __logMethodName, __exception);
            // A bare throw keeps the inner handler's stack trace for the caller.
            throw;
        }
    }
}

/*
 * Surrounds a handler of InsertWorkingDrawingsRegisterCommand with entry, exit and failure
 * logging. The constructor casts the supplied object to two handler interfaces and keeps the
 * logger. Only the generic one is called by TryHandle. Each call logs the command at Debug level
 * and times the inner TryHandle with a stopwatch. It then logs the boolean and the whole
 * milliseconds, or on an exception logs a Warning and rethrows. The output value passes through
 * without being logged.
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
/// Marks the proxy as step-through, so the debugger moves directly into the wrapped handler.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentInsertWorkingDrawingsRegisterCommandHandler :
    global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.
        InsertWorkingDrawingsRegisterCommand>
{
    /// <summary>
    /// The wrapped handler viewed through the non-generic interface; it is the same reference as
    /// __item1.
    /// </summary>
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler __item0;
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.
        InsertWorkingDrawingsRegisterCommand> __item1;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// If __value implements only one of the two interfaces, the other cast throws
    /// InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentInsertWorkingDrawingsRegisterCommandHandler(object __value,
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
                InsertWorkingDrawingsRegisterCommand>)__value;
    }
    public bool
        TryHandle
        (global::Eldeza.Editor.Basic.Events.Documentation.
            InsertWorkingDrawingsRegisterCommand input,
        [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)]
         out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.
            RepositoryCommands.Base.EmptyOutput> output)
    {
        // A constant naming the wrapped handler's TryHandle, used as MethodName in all three log
        // entries.
        var __logMethodName =
            "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentInsertWorkingDrawingsRegisterCommandHandler.TryHandle";
        var __logSb =
            new StringBuilder();
        __logSb.
            Append($"Eldeza.Editor.Basic.Events.Documentation.InsertWorkingDrawingsRegisterCommand input = {input} ");
        _logger.
            Debug("{MethodName} is called {Arguments}", __logMethodName, __logSb.
                ToString());
        // Started after the entry log, so writing that entry is not counted in the time.
        var __logStart =
            Stopwatch.
                StartNew();
        try
        {
            // Output is set by the inner handler, and result is handed back to the caller without
            // change.
            var result =
                __item1.
                    TryHandle(input, out output);
            // Stopped before logging; a 15.9 ms call is reported as 15 because ElapsedMilliseconds
            // truncates.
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
            // The exception reaches the caller unchanged; no return or elapsed time is logged for
            // it.
            throw;
        }
    }
}

/*
 * Logs and times every call to a handler of InsertReferenceAndAttachedDocumentsRegisterCommand.
 * The constructor receives that handler as an object and casts it to the generic and non-generic
 * handler interfaces. TryHandle logs the incoming command and starts a stopwatch. It then forwards
 * to the generic view and logs the returned flag and elapsed milliseconds. If the call throws, a
 * Warning with the exception is logged and the exception is rethrown, so callers see the same
 * outcome as without the proxy.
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
/// Step-through for the debugger: stepping into TryHandle skips the logging code.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentInsertReferenceAndAttachedDocumentsRegisterCommandHandler :
        global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.
            InsertReferenceAndAttachedDocumentsRegisterCommand>
{
    /// <summary>
    /// Non-generic view of the wrapped handler; it refers to the same object as __item1.
    /// </summary>
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler __item0;
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.
            InsertReferenceAndAttachedDocumentsRegisterCommand> __item1;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Each cast throws InvalidCastException if __value lacks that interface, so a mismatched
    /// handler fails at construction.
    /// </summary>
    internal CallLoggerForConcurrentInsertReferenceAndAttachedDocumentsRegisterCommandHandler(
        object __value, Prisarix.Common.Logging.ILogger logger)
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
                InsertReferenceAndAttachedDocumentsRegisterCommand>)__value;
    }
    public bool
        TryHandle
        (global::Eldeza.Editor.Basic.Events.Documentation.
            InsertReferenceAndAttachedDocumentsRegisterCommand input,
        [global::System.Diagnostics.CodeAnalysis.
            MaybeNullWhen(false)]
         out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.
            RepositoryCommands.Base.EmptyOutput> output)
    {
        // The logged method name is a fixed literal for the wrapped handler, so renaming that
        // handler does not change it.
        var __logMethodName =
            "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentInsertReferenceAndAttachedDocumentsRegisterCommandHandler.TryHandle";
        var __logSb =
            new StringBuilder();
        // The argument text is built in full before the Debug call; a null input appears as
        // nothing after "input = ".
        __logSb.
            Append($"Eldeza.Editor.Basic.Events.Documentation.InsertReferenceAndAttachedDocumentsRegisterCommand input = {input} ");
        _logger.
            Debug("{MethodName} is called {Arguments}", __logMethodName, __logSb.
                ToString());
        var __logStart =
            Stopwatch.
                StartNew();
        try
        {
            // The inner handler writes output itself; a false result is returned as is.
            var result =
                __item1.
                    TryHandle(input, out output);
            // Stopping here excludes the following log call from the measured time; fractions of a
            // millisecond are dropped.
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
            // A bare throw rethrows the caught exception with its stack trace intact, after the
            // Warning.
            throw;
        }
    }
}

/*
 * Adds call logging around a handler of CreateDocumentationSetCommand whose output is a fallible
 * result with empty content. The wrapped handler arrives as an untyped object and is cast once in
 * the constructor. TryHandle writes a Debug entry with the command and times the inner TryHandle.
 * It then reports the returned flag and the duration, or writes a Warning with the exception and
 * lets it propagate. Apart from the three fields set at construction, no state is shared between
 * calls.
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
/// The debugger skips this proxy while stepping and goes straight into the inner handler.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentCreateDocumentationSetCommandHandler :
    global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.CreateDocumentationSetCommand>
{
    /// <summary>
    /// Holds the wrapped object through the non-generic interface; it is the same reference as
    /// __item1.
    /// </summary>
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler __item0;
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.CreateDocumentationSetCommand> __item1;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Casting the same __value twice means it must implement both interfaces; otherwise
    /// InvalidCastException is thrown here rather than on the first call.
    /// </summary>
    internal CallLoggerForConcurrentCreateDocumentationSetCommandHandler(object __value,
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
                global::Eldeza.Editor.Basic.Events.Documentation.CreateDocumentationSetCommand>)__value;
    }
    public bool
        TryHandle
        (global::Eldeza.Editor.Basic.Events.Documentation.CreateDocumentationSetCommand input,
        [global::System.Diagnostics.CodeAnalysis.
            MaybeNullWhen(false)]
         out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.
            RepositoryCommands.Base.EmptyOutput> output)
    {
        var __logMethodName =
            "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentCreateDocumentationSetCommandHandler.TryHandle";
        var __logSb =
            new StringBuilder();
        // Interpolation formats input with its ToString; a null command yields empty text after
        // "input = ".
        __logSb.
            Append($"Eldeza.Editor.Basic.Events.Documentation.CreateDocumentationSetCommand input = {input} ");
        _logger.
            Debug("{MethodName} is called {Arguments}", __logMethodName, __logSb.
                ToString());
        var __logStart =
            Stopwatch.
                StartNew();
        try
        {
            // Output and result come straight from the wrapped handler, so a false return passes
            // through untouched.
            var result =
                __item1.
                    TryHandle(input, out output);
            // Stopped before the log call, so time spent in logging is not counted.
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
            // After the Warning, the exception propagates to the caller.
            _logger.
                Warning("{MethodName} throws {@Exception}", __logMethodName, __exception);
            throw;
        }
    }
}

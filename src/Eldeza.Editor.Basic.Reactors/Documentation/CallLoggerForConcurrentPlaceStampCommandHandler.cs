/*
 * Adds Debug logging and timing around a handler of PlaceStampCommand whose output is a fallible
 * result with empty content. The constructor casts the given object to the two handler interfaces
 * and keeps the logger. TryHandle records the command and runs the inner TryHandle inside a
 * stopwatch. It then records the returned flag with whole milliseconds. On an exception it records
 * a Warning and rethrows. The proxy changes neither the result nor the output.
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
/// Debugger stepping skips this proxy and enters the wrapped handler directly.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentPlaceStampCommandHandler :
    global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.PlaceStampCommand>
{
    /// <summary>
    /// The wrapped object held through the non-generic handler interface; it is the same instance
    /// as __item1.
    /// </summary>
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler __item0;
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.PlaceStampCommand> __item1;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Both casts must succeed for the same __value; otherwise InvalidCastException ends
    /// construction.
    /// </summary>
    internal CallLoggerForConcurrentPlaceStampCommandHandler(object __value,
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
                global::Eldeza.Editor.Basic.Events.Documentation.PlaceStampCommand>)__value;
    }
    public bool
        TryHandle
        (global::Eldeza.Editor.Basic.Events.Documentation.PlaceStampCommand input,
        [global::System.Diagnostics.CodeAnalysis.
            MaybeNullWhen(false)]
         out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.
            RepositoryCommands.Base.EmptyOutput> output)
    {
        // A fixed name for the wrapped handler's method, not this proxy's.
        var __logMethodName =
            "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentPlaceStampCommandHandler.TryHandle";
        var __logSb =
            new StringBuilder();
        __logSb.
            Append($"Eldeza.Editor.Basic.Events.Documentation.PlaceStampCommand input = {input} ");
        _logger.
            Debug("{MethodName} is called {Arguments}", __logMethodName, __logSb.
                ToString());
        // Because timing starts after the entry log, only the delegated call is measured.
        var __logStart =
            Stopwatch.
                StartNew();
        try
        {
            // Result and output come straight from the wrapped handler.
            var result =
                __item1.
                    TryHandle(input, out output);
            // Stopped before logging, so logging time is not counted; a 7.9 ms call logs as 7.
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
            // A bare throw keeps the original stack trace; no elapsed time is logged on failure.
            throw;
        }
    }
}

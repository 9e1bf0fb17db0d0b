/*
 * Logs and times each TryHandle call to a handler of PlaceTableReferenceInStampCommand. The
 * constructor casts its object argument to the non-generic and generic handler interfaces and
 * keeps the logger. At call time TryHandle logs the command at Debug level and starts a stopwatch.
 * It then delegates to the generic interface and logs the returned boolean with elapsed
 * milliseconds. A thrown exception is logged as a Warning and rethrown, so the caller still
 * receives it. The output value is passed back without inspection.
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
/// The debugger steps over this proxy, landing in the wrapped handler's code.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentPlaceTableReferenceInStampCommandHandler :
    global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.
        PlaceTableReferenceInStampCommand>
{
    /// <summary>
    /// Same object as __item1, held through the non-generic handler interface.
    /// </summary>
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler __item0;
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.
        PlaceTableReferenceInStampCommand> __item1;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// A handler lacking either interface causes InvalidCastException in one of the casts, so the
    /// proxy is never built for it.
    /// </summary>
    internal CallLoggerForConcurrentPlaceTableReferenceInStampCommandHandler(object __value,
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
                PlaceTableReferenceInStampCommand>)__value;
    }
    public bool
        TryHandle
        (global::Eldeza.Editor.Basic.Events.Documentation.
            PlaceTableReferenceInStampCommand input,
        [global::System.Diagnostics.CodeAnalysis.
            MaybeNullWhen(false)]
         out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.
            RepositoryCommands.Base.EmptyOutput> output)
    {
        // Literal naming the wrapped handler's TryHandle, reused in each log entry of this call.
        var __logMethodName =
            "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentPlaceTableReferenceInStampCommandHandler.TryHandle";
        var __logSb =
            new StringBuilder();
        // The command text comes from string interpolation; a null input shows as empty text after
        // "input = ".
        __logSb.
            Append($"Eldeza.Editor.Basic.Events.Documentation.PlaceTableReferenceInStampCommand input = {input} ");
        _logger.
            Debug("{MethodName} is called {Arguments}", __logMethodName, __logSb.
                ToString());
        var __logStart =
            Stopwatch.
                StartNew();
        try
        {
            // The inner handler sets output; a false result is passed back unchanged.
            var result =
                __item1.
                    TryHandle(input, out output);
            // Stopped before the exit log, so the logged time excludes logging; a 3.5 ms call
            // shows as 3.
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
            // The Warning is written first, then the exception propagates with its stack trace.
            throw;
        }
    }
}

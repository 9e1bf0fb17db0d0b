/*
 * Wraps a handler of PlaceReferenceAndAttachedDocumentsRegisterInStampCommand so that each call
 * leaves a Debug trail of input, result and duration. The wrapped handler is given as an object
 * and cast in the constructor to a non-generic and a generic handler interface. TryHandle forwards
 * through the generic one. Around that call it logs the command before and the boolean with
 * elapsed milliseconds after. If the inner call throws, it logs a Warning with the exception and
 * rethrows it unchanged. Output is passed through and never logged.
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
/// The debugger steps over this class, so stepping continues directly in the wrapped handler.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentPlaceReferenceAndAttachedDocumentsRegisterInStampCommandHandler :
        global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.
        PlaceReferenceAndAttachedDocumentsRegisterInStampCommand>
{
    /// <summary>
    /// Refers to the same wrapped object as __item1, through the non-generic interface.
    /// </summary>
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler __item0;
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.
            IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>,
        global::Eldeza.Editor.Basic.Events.Documentation.
        PlaceReferenceAndAttachedDocumentsRegisterInStampCommand> __item1;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// The casts run after the argument checks; a handler missing either interface throws
    /// InvalidCastException at this point.
    /// </summary>
    internal CallLoggerForConcurrentPlaceReferenceAndAttachedDocumentsRegisterInStampCommandHandler(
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
                PlaceReferenceAndAttachedDocumentsRegisterInStampCommand>)__value;
    }
    public bool
        TryHandle
        (global::Eldeza.Editor.Basic.Events.Documentation.
            PlaceReferenceAndAttachedDocumentsRegisterInStampCommand input,
        [global::System.Diagnostics.CodeAnalysis.
            MaybeNullWhen(false)]
         out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.
            RepositoryCommands.Base.EmptyOutput> output)
    {
        // This literal appears as MethodName in the entry, exit and Warning entries, and names the
        // wrapped handler.
        var __logMethodName =
            "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentPlaceReferenceAndAttachedDocumentsRegisterInStampCommandHandler.TryHandle";
        var __logSb =
            new StringBuilder();
        // The input is formatted through its ToString; a null command leaves nothing after "input
        // = ".
        __logSb.
            Append($"Eldeza.Editor.Basic.Events.Documentation.PlaceReferenceAndAttachedDocumentsRegisterInStampCommand input = {input} ");
        _logger.
            Debug("{MethodName} is called {Arguments}", __logMethodName, __logSb.
                ToString());
        var __logStart =
            Stopwatch.
                StartNew();
        try
        {
            // The inner handler fills output; both it and result reach the caller as given.
            var result =
                __item1.
                    TryHandle(input, out output);
            // Stopping before the log call keeps logging out of the time; sub-millisecond parts
            // are truncated.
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
            // Rethrows the same exception after logging, keeping its stack trace.
            throw;
        }
    }
}

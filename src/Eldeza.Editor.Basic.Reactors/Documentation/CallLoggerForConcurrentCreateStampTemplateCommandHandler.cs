/*
 * Puts a logging and timing shell around a handler of CreateStampTemplateCommand that yields a
 * ProductId. The constructor checks its arguments and casts the given object to a generic and a
 * non-generic handler interface. Each TryHandle logs the command at Debug level and delegates to
 * the generic view. It returns the inner result unchanged after logging it with the elapsed time,
 * or logs a Warning and rethrows on failure.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.Documentation;
/// <summary>
/// The debugger treats this class as step-through, so stepping moves directly to the wrapped
/// handler.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentCreateStampTemplateCommandHandler :
    global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.ModelsRepository.DataProvider.
            ProductId, global::Eldeza.Editor.Basic.Events.Documentation.
            CreateStampTemplateCommand>
{
    /// <summary>
    /// The wrapped object seen through the non-generic handler interface; it is the same instance
    /// as __item1.
    /// </summary>
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler __item0;
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.ModelsRepository.DataProvider.
            ProductId, global::Eldeza.Editor.Basic.Events.Documentation.
            CreateStampTemplateCommand> __item1;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// The logger is stored before the casts, but a failed cast still throws InvalidCastException
    /// and no instance is produced.
    /// </summary>
    internal CallLoggerForConcurrentCreateStampTemplateCommandHandler(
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
                IConcurrentRepositoryCommandHandler<global::Eldeza.ModelsRepository.DataProvider.
                    ProductId,
                global::Eldeza.Editor.Basic.Events.Documentation.
                    CreateStampTemplateCommand>)__value;
    }
    public
        bool
        TryHandle
        (global::Eldeza.Editor.Basic.Events.Documentation.CreateStampTemplateCommand input,
        [global::System.Diagnostics.CodeAnalysis.
            MaybeNullWhen(false)]
         out global::Eldeza.ModelsRepository.DataProvider.
            ProductId output)
    {
        // This literal, rather than the proxy's own type name, is what appears as MethodName in
        // every entry.
        var __logMethodName =
            "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentCreateStampTemplateCommandHandler.TryHandle";
        var __logSb =
            new StringBuilder();
        __logSb.
            Append($"Eldeza.Editor.Basic.Events.Documentation.CreateStampTemplateCommand input = {input} ");
        _logger.
            Debug("{MethodName} is called {Arguments}", __logMethodName, __logSb.
                ToString());
        // Timing begins only after the entry log, so it measures the inner TryHandle alone.
        var __logStart =
            Stopwatch.
                StartNew();
        try
        {
            // The out value is filled in by the inner handler; this proxy neither checks nor logs
            // it.
            var result =
                __item1.
                    TryHandle(input, out output);
            __logStart.
                Stop();
            // Elapsed time is whole milliseconds, so a call under 1 ms logs as 0.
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
            // Rethrowing with plain throw keeps the inner stack trace for the caller.
            throw;
        }
    }
}

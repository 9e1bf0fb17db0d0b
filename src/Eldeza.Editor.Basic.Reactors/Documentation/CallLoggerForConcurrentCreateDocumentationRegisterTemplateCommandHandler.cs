/*
 * Wraps another handler of CreateDocumentationRegisterTemplateCommand so that each TryHandle call
 * is logged, timed and then handed on unchanged. The constructor casts one inner object to two
 * handler interfaces and keeps the logger. TryHandle logs the input at Debug level and runs the
 * inner handler under a stopwatch. It then logs the boolean result with the elapsed milliseconds,
 * or logs a Warning and rethrows if the inner call throws.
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
/// DebuggerStepThrough makes the debugger step over this proxy, so stepping in lands in the wrapped
/// handler.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentCreateDocumentationRegisterTemplateCommandHandler :
    global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.ModelsRepository.DataProvider.
            ProductId, global::Eldeza.Editor.Basic.Events.Documentation.
            CreateDocumentationRegisterTemplateCommand>
{
    /// <summary>
    /// The same object as __item1, held through the non-generic handler interface.
    /// </summary>
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler __item0;
    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.
        IConcurrentRepositoryCommandHandler<global::Eldeza.ModelsRepository.DataProvider.
            ProductId, global::Eldeza.Editor.Basic.Events.Documentation.
            CreateDocumentationRegisterTemplateCommand> __item1;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Both casts need __value to implement both interfaces; if either is missing, the cast throws
    /// InvalidCastException and construction fails.
    /// </summary>
    internal CallLoggerForConcurrentCreateDocumentationRegisterTemplateCommandHandler(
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
                    CreateDocumentationRegisterTemplateCommand>)__value;
    }
    public
        bool
        TryHandle
        (global::Eldeza.Editor.Basic.Events.Documentation.
            CreateDocumentationRegisterTemplateCommand input,
        [global::System.Diagnostics.CodeAnalysis.
            MaybeNullWhen(false)]
         out global::Eldeza.ModelsRepository.DataProvider.
            ProductId output)
    {
        // A fixed string that names the wrapped handler's method, not this proxy class.
        var __logMethodName =
            "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentCreateDocumentationRegisterTemplateCommandHandler.TryHandle";
        var __logSb =
            new StringBuilder();
        __logSb.
            Append($"Eldeza.Editor.Basic.Events.Documentation.CreateDocumentationRegisterTemplateCommand input = {input} ");
        _logger.
            Debug("{MethodName} is called {Arguments}", __logMethodName, __logSb.
                ToString());
        // The stopwatch starts after the entry log, so the time it reports covers only the inner
        // call.
        var __logStart =
            Stopwatch.
                StartNew();
        try
        {
            // The inner handler assigns output directly; the proxy never reads it and logs only
            // the boolean.
            var result =
                __item1.
                    TryHandle(input, out output);
            // ElapsedMilliseconds drops fractions, so a 2.7 ms call logs as 2.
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
            // A bare throw keeps the original stack trace; no elapsed time is logged on this path.
            throw;
        }
    }
}

/*
 * Decorates a handler for GetTraceConnectionPointParametersCommand with call logging and changes
 * nothing else. The constructor takes an object that must implement both the non-generic and the
 * matching generic handler interface. Each TryHandle call writes a debug entry with the formatted
 * input, delegates to the generic view of that object, and writes a second debug entry with the
 * returned bool and the time taken in milliseconds. Failures are logged as warnings and rethrown
 * unchanged.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Pipe.Reactors;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentGetTraceConnectionPointParametersCommandHandler :
    Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters,
        Eldeza.Editor.Pipe.Events.GetTraceConnectionPointParametersCommand>
{
    private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
    private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters,
        Eldeza.Editor.Pipe.Events.GetTraceConnectionPointParametersCommand> __item1;

    internal CallLoggerForConcurrentGetTraceConnectionPointParametersCommandHandler(
        object __value,
        Prisarix.Common.Logging.ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // A failed cast throws here, so an object of the wrong type is rejected when the wrapper
        // is built.
        __item0 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler) __value;
        __item1 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters, Eldeza.Editor.Pipe.Events.GetTraceConnectionPointParametersCommand>) __value;
    }

    private readonly Prisarix.Common.Logging.ILogger _logger;
    public bool TryHandle(Eldeza.Editor.Pipe.Events.GetTraceConnectionPointParametersCommand input,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters output) {
        var __methodName =
            "Eldeza.Editor.Pipe.Reactors.ConcurrentGetTraceConnectionPointParametersCommandHandler.TryHandle";
        var sb = new System.Text.StringBuilder();
        sb.Append(
            $"Eldeza.Editor.Pipe.Events.GetTraceConnectionPointParametersCommand input = {input} ");

        // The argument text is built from the input's ToString through interpolation; a null input
        // appears as nothing after the equals sign.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, sb.ToString());
        var sw = System.Diagnostics.Stopwatch.StartNew();
        try {
            // The TraceConnectionPointParameters output comes directly from the inner call; the
            // wrapper neither inspects nor replaces it.
            bool result = __item1.TryHandle(input, out output);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result,
                sw.ElapsedMilliseconds);
            return result;
        }
        catch (Exception e) {
            // The exception is passed as a template argument next to the method name, and the
            // catch block then lets it propagate with its stack intact.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            throw;
        }
    }
}

/*
 * Logs each TryHandle call on a handler that answers GetTraceSettingsCommand with TraceSettings,
 * and otherwise adds no behaviour. The constructor casts its object argument to both handler
 * interfaces. TryHandle writes the formatted input at debug level, runs the wrapped handler under
 * a stopwatch, and logs the bool it returns with the milliseconds taken. Exceptions are logged as
 * warnings and rethrown.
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
internal sealed class CallLoggerForConcurrentGetTraceSettingsCommandHandler :
    Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.Editor.Pipe.Events.TraceSettings,
        Eldeza.Editor.Pipe.Events.GetTraceSettingsCommand>
{
    private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
    private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.Editor.Pipe.Events.TraceSettings,
        Eldeza.Editor.Pipe.Events.GetTraceSettingsCommand> __item1;

    internal CallLoggerForConcurrentGetTraceSettingsCommandHandler(
        object __value,
        Prisarix.Common.Logging.ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // The object must implement the non-generic interface as well as the generic one, or
        // construction throws.
        __item0 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler) __value;
        __item1 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.Editor.Pipe.Events.TraceSettings, Eldeza.Editor.Pipe.Events.GetTraceSettingsCommand>) __value;
    }

    private readonly Prisarix.Common.Logging.ILogger _logger;
    public bool TryHandle(Eldeza.Editor.Pipe.Events.GetTraceSettingsCommand input,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.Editor.Pipe.Events.TraceSettings output) {
        var __methodName =
            "Eldeza.Editor.Pipe.Reactors.ConcurrentGetTraceSettingsCommandHandler.TryHandle";
        var sb = new System.Text.StringBuilder();
        sb.Append(
            $"Eldeza.Editor.Pipe.Events.GetTraceSettingsCommand input = {input} ");

        // The entry is written before the inner call, so it appears even when that call later
        // throws.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, sb.ToString());
        var sw = System.Diagnostics.Stopwatch.StartNew();
        try {
            // The TraceSettings output is assigned only by the wrapped handler; this wrapper never
            // sets it.
            bool result = __item1.TryHandle(input, out output);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result,
                sw.ElapsedMilliseconds);
            // The returned bool is the wrapped handler's own answer, logged with the elapsed
            // milliseconds.
            return result;
        }
        catch (Exception e) {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            // The rethrow keeps the caller's error handling the same as without the wrapper.
            throw;
        }
    }
}

/*
 * Wraps a handler for SetSystemCommand so that every call is traced in the log. The wrapped object
 * arrives as a plain object and is cast to the non-generic and generic handler interfaces.
 * TryHandle logs the command, delegates it, and then logs the bool result with the elapsed
 * milliseconds; any exception is logged as a warning and rethrown. Because the output type is
 * EmptyOutput, the returned bool is the only outcome the caller sees here.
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
internal sealed class CallLoggerForConcurrentSetNewSystemCommandHandler :
    Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput,
        Eldeza.Editor.Pipe.Events.SetSystemCommand>
{
    private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
    private readonly Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput,
        Eldeza.Editor.Pipe.Events.SetSystemCommand> __item1;

    internal CallLoggerForConcurrentSetNewSystemCommandHandler(
        object __value,
        Prisarix.Common.Logging.ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler) __value;
        // If the object does not implement the generic interface for EmptyOutput and
        // SetSystemCommand, this cast throws InvalidCastException.
        __item1 = (Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<Eldeza.RepositoryCommands.Base.EmptyOutput, Eldeza.Editor.Pipe.Events.SetSystemCommand>) __value;
    }

    private readonly Prisarix.Common.Logging.ILogger _logger;
    public bool TryHandle(Eldeza.Editor.Pipe.Events.SetSystemCommand input,
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out Eldeza.RepositoryCommands.Base.EmptyOutput output) {
        // The logged name stays fixed whatever the runtime type of the wrapped handler is.
        var __methodName =
            "Eldeza.Editor.Pipe.Reactors.ConcurrentSetNewSystemCommandHandler.TryHandle";
        var sb = new System.Text.StringBuilder();
        sb.Append(
            $"Eldeza.Editor.Pipe.Events.SetSystemCommand input = {input} ");

        // The command is written through its ToString, so what appears in the entry depends
        // entirely on how SetSystemCommand formats itself.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, sb.ToString());
        var sw = System.Diagnostics.Stopwatch.StartNew();
        try {
            // The EmptyOutput value is taken from the wrapped call and passed on to the caller
            // unchanged.
            bool result = __item1.TryHandle(input, out output);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result,
                sw.ElapsedMilliseconds);
            return result;
        }
        catch (Exception e) {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, e);
            // The warning is written before the rethrow, so a failure always leaves a log entry.
            throw;
        }
    }
}

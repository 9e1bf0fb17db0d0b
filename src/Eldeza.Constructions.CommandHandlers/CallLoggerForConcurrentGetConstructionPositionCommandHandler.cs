/*
 * Adds call logging around another concurrent repository handler for
 * GetConstructionPositionCommand and passes its result through unchanged. The constructor receives
 * the wrapped handler as a plain object along with a logger. TryHandle logs the input, times the
 * inner TryHandle call, then logs the boolean result with the elapsed milliseconds. If the inner
 * call throws, it logs the exception and rethrows it.
 */
namespace Eldeza.Constructions.CommandHandlers;

using global::Eldeza.Constructions.Commands;
using global::Eldeza.Interceptors;
using global::Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;
using global::Prisarix.Common.ValueObjects.Common;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

[DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentGetConstructionPositionCommandHandler
    : IConcurrentRepositoryCommandHandler<Position3D, GetConstructionPositionCommand>, IConcurrentRepositoryCommandHandler
{
    readonly ILogger _logger;
    readonly IConcurrentRepositoryCommandHandler<Position3D, GetConstructionPositionCommand> _item0;
    readonly IConcurrentRepositoryCommandHandler __item0;

    internal CallLoggerForConcurrentGetConstructionPositionCommandHandler(object __value, ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        // The cast throws InvalidCastException when a non-null object does not implement this
        // handler interface, so only an object of the wrapped handler's kind can be passed in.
        _item0 = (IConcurrentRepositoryCommandHandler<Position3D, GetConstructionPositionCommand>)__value;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;

    }
    public bool TryHandle(GetConstructionPositionCommand input, [MaybeNullWhen(false)] out Position3D output)
    {
        // Names the wrapped handler's method rather than this class, so log entries read as if
        // they came from that handler.
        var nameOfMethod = "Eldeza.Constructions.CommandHandlers.ConcurrentGetConstructionPositionCommandHandler.TryHandle";
        var argumentsNameAndValue = new global::System.Text.StringBuilder();
        argumentsNameAndValue.Append($"Eldeza.Constructions.Commands.GetConstructionPositionCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", nameOfMethod, argumentsNameAndValue.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The inner handler assigns output and it is returned as is; only the boolean reaches
            // the log, never the position itself.
            var returnValue = _item0.TryHandle(input, out output);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", nameOfMethod, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", nameOfMethod, ex);
            throw;
        }
    }

}

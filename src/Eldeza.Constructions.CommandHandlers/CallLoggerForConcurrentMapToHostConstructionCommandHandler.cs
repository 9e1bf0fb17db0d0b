/*
 * Puts a logging layer in front of a concurrent handler for MapToHostConstructionCommand; the
 * wrapped handler does the work, and its boolean result and out value pass back unchanged.
 * TryHandle logs the command at debug level and measures the delegated call with a stopwatch. It
 * then logs the outcome with the elapsed milliseconds, or on failure logs a warning carrying the
 * exception before rethrowing it.
 */
namespace Eldeza.Constructions.CommandHandlers;

using global::Eldeza.Constructions.Commands;
using global::Eldeza.Interceptors;
using global::Eldeza.RepositoryCommands.Base;
using global::Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

[DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentMapToHostConstructionCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, MapToHostConstructionCommand>, IConcurrentRepositoryCommandHandler
{
    readonly ILogger _logger;
    readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, MapToHostConstructionCommand> _item0;
    readonly IConcurrentRepositoryCommandHandler __item0;

    internal CallLoggerForConcurrentMapToHostConstructionCommandHandler(object __value, ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        // Both casts run on the same object, so it has to implement both the generic and the
        // non-generic handler interfaces or construction fails.
        _item0 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, MapToHostConstructionCommand>)__value;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;

    }
    public bool TryHandle(MapToHostConstructionCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        var nameOfMethod = "Eldeza.Constructions.CommandHandlers.ConcurrentMapToHostConstructionCommandHandler.TryHandle";
        var argumentsNameAndValue = new global::System.Text.StringBuilder();
        argumentsNameAndValue.Append($"Eldeza.Constructions.Commands.MapToHostConstructionCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", nameOfMethod, argumentsNameAndValue.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _item0.TryHandle(input, out output);
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number that drops fractions, so a call taking 0.7 ms
            // is logged as 0 ms and one taking 12.9 ms as 12 ms.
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

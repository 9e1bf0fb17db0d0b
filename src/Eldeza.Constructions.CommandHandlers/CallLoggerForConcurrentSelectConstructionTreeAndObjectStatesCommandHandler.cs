/*
 * Adds debug and warning logging around a concurrent handler for
 * SelectConstructionTreeAndObjectStatesCommand without changing what it returns. The single object
 * passed to the constructor serves as the wrapped handler. TryHandle logs the incoming command and
 * calls that handler inside a try block while a stopwatch runs. It logs the returned flag with the
 * elapsed milliseconds, or logs and rethrows any exception from the inner call.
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
sealed class CallLoggerForConcurrentSelectConstructionTreeAndObjectStatesCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ConstructionTreeAndObjectStates>, SelectConstructionTreeAndObjectStatesCommand>, IConcurrentRepositoryCommandHandler
{
    readonly ILogger _logger;
    readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ConstructionTreeAndObjectStates>, SelectConstructionTreeAndObjectStatesCommand> _item0;
    readonly IConcurrentRepositoryCommandHandler __item0;

    internal CallLoggerForConcurrentSelectConstructionTreeAndObjectStatesCommandHandler(object __value, ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        _item0 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ConstructionTreeAndObjectStates>, SelectConstructionTreeAndObjectStatesCommand>)__value;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;

    }
    public bool TryHandle(SelectConstructionTreeAndObjectStatesCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<ConstructionTreeAndObjectStates> output)
    {
        // The logged method name is the wrapped handler's TryHandle, so search logs for that name
        // rather than for this wrapper's class.
        var nameOfMethod = "Eldeza.Constructions.CommandHandlers.ConcurrentSelectConstructionTreeAndObjectStatesCommandHandler.TryHandle";
        var argumentsNameAndValue = new global::System.Text.StringBuilder();
        argumentsNameAndValue.Append($"Eldeza.Constructions.Commands.SelectConstructionTreeAndObjectStatesCommand input = {input} ");

        // The template's named placeholders are filled in order by the two trailing arguments.
        _logger.Debug("{MethodName} is called {Arguments}", nameOfMethod, argumentsNameAndValue.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _item0.TryHandle(input, out output);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", nameOfMethod, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            // The exception is passed to the log as a template argument rather than swallowed, and
            // the following throw sends it on to the caller.
            _logger.Warning("{MethodName} throws {@Exception}", nameOfMethod, ex);
            throw;
        }
    }

}

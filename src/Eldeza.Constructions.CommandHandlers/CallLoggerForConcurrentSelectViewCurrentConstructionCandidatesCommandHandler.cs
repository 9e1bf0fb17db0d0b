/*
 * Logs and times every call to an inner concurrent handler for
 * SelectViewCurrentConstructionCandidatesCommand, returning the inner handler's flag and
 * candidates unchanged. The constructor takes that handler as an object alongside a logger and
 * casts it to the handler interfaces. TryHandle records the command before delegating and the
 * outcome afterwards. If the delegated call fails, it logs a warning and rethrows.
 */
namespace Eldeza.Constructions.CommandHandlers;

using global::Eldeza.Constructions.Commands;
using global::Eldeza.Interceptors;
using global::Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

[DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentSelectViewCurrentConstructionCandidatesCommandHandler
    : IConcurrentRepositoryCommandHandler<ViewCurrentConstructionCandidates, SelectViewCurrentConstructionCandidatesCommand>, IConcurrentRepositoryCommandHandler
{
    readonly ILogger _logger;
    readonly IConcurrentRepositoryCommandHandler<ViewCurrentConstructionCandidates, SelectViewCurrentConstructionCandidatesCommand> _item0;
    readonly IConcurrentRepositoryCommandHandler __item0;

    internal CallLoggerForConcurrentSelectViewCurrentConstructionCandidatesCommandHandler(object __value, ILogger logger)
    {
        // Runs before the casts below, because casting a null to an interface succeeds and would
        // store it without complaint.
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        _item0 = (IConcurrentRepositoryCommandHandler<ViewCurrentConstructionCandidates, SelectViewCurrentConstructionCandidatesCommand>)__value;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;

    }
    public bool TryHandle(SelectViewCurrentConstructionCandidatesCommand input, [MaybeNullWhen(false)] out ViewCurrentConstructionCandidates output)
    {
        var nameOfMethod = "Eldeza.Constructions.CommandHandlers.ConcurrentSelectViewCurrentConstructionCandidatesCommandHandler.TryHandle";
        var argumentsNameAndValue = new global::System.Text.StringBuilder();
        // The builder holds a single fragment, formatted from the command by string interpolation,
        // which becomes the logged argument text.
        argumentsNameAndValue.Append($"Eldeza.Constructions.Commands.SelectViewCurrentConstructionCandidatesCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", nameOfMethod, argumentsNameAndValue.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _item0.TryHandle(input, out output);
            stopwatch.Stop();
            // Logged at debug level on a normal return, whether the inner handler returned true or
            // false; only an exception switches to warning level.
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

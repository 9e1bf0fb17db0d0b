/*
 * Wraps a concurrent handler for SelectConstructionMappingCandidatesCommand, whose output is an
 * optional mapping resolution, and logs each call made through it. The result is whatever the
 * inner handler reports. TryHandle logs the command text, then times and calls the inner handler
 * and logs its boolean result and duration. On an exception it logs a warning and lets the
 * exception propagate.
 */
namespace Eldeza.Constructions.CommandHandlers;

using global::Eldeza.Constructions.Commands;
using global::Eldeza.Functional;
using global::Eldeza.Interceptors;
using global::Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

[DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentSelectConstructionMappingCandidatesCommandHandler
    : IConcurrentRepositoryCommandHandler<Optional<ConstructionMappingResolution>, SelectConstructionMappingCandidatesCommand>, IConcurrentRepositoryCommandHandler
{
    /// <summary>
    /// All three fields are readonly and set once in the constructor, and TryHandle keeps its
    /// builder and stopwatch in locals, so the wrapper itself holds no per-call state shared
    /// between concurrent callers.
    /// </summary>
    readonly ILogger _logger;
    readonly IConcurrentRepositoryCommandHandler<Optional<ConstructionMappingResolution>, SelectConstructionMappingCandidatesCommand> _item0;
    readonly IConcurrentRepositoryCommandHandler __item0;

    internal CallLoggerForConcurrentSelectConstructionMappingCandidatesCommandHandler(object __value, ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        _item0 = (IConcurrentRepositoryCommandHandler<Optional<ConstructionMappingResolution>, SelectConstructionMappingCandidatesCommand>)__value;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;

    }
    public bool TryHandle(SelectConstructionMappingCandidatesCommand input, [MaybeNullWhen(false)] out Optional<ConstructionMappingResolution> output)
    {
        var nameOfMethod = "Eldeza.Constructions.CommandHandlers.ConcurrentSelectConstructionMappingCandidatesCommandHandler.TryHandle";
        var argumentsNameAndValue = new global::System.Text.StringBuilder();
        argumentsNameAndValue.Append($"Eldeza.Constructions.Commands.SelectConstructionMappingCandidatesCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", nameOfMethod, argumentsNameAndValue.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _item0.TryHandle(input, out output);
            stopwatch.Stop();
            // The optional output is not written to the log, only whether the inner call returned
            // true.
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

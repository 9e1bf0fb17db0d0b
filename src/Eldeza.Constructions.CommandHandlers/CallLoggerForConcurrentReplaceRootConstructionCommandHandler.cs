/*
 * Decorates a concurrent handler for ReplaceRootConstructionCommand with call logging, leaving its
 * result untouched. The constructor casts the supplied object to the handler interfaces and stores
 * it with the logger. Each TryHandle call logs the incoming command and forwards it to the inner
 * handler. It then logs either the returned flag with the duration or, if an exception escapes, a
 * warning before rethrowing.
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
sealed class CallLoggerForConcurrentReplaceRootConstructionCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, ReplaceRootConstructionCommand>, IConcurrentRepositoryCommandHandler
{
    readonly ILogger _logger;
    readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, ReplaceRootConstructionCommand> _item0;
    readonly IConcurrentRepositoryCommandHandler __item0;

    internal CallLoggerForConcurrentReplaceRootConstructionCommandHandler(object __value, ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        _item0 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, ReplaceRootConstructionCommand>)__value;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;

    }
    /// <summary>
    /// MaybeNullWhen(false) tells callers that output may be null when the method returns false,
    /// matching the wrapped handler whose value is passed out directly.
    /// </summary>
    public bool TryHandle(ReplaceRootConstructionCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        var nameOfMethod = "Eldeza.Constructions.CommandHandlers.ConcurrentReplaceRootConstructionCommandHandler.TryHandle";
        var argumentsNameAndValue = new global::System.Text.StringBuilder();
        argumentsNameAndValue.Append($"Eldeza.Constructions.Commands.ReplaceRootConstructionCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", nameOfMethod, argumentsNameAndValue.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The inner handler writes the out parameter itself, so this wrapper never produces or
            // replaces a value of its own.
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

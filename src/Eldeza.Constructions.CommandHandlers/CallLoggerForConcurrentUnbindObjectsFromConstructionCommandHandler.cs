/*
 * Wraps a concurrent handler for UnbindObjectsFromConstructionCommand with call logging; its
 * fallible output and return flag pass back exactly as the inner handler produced them. TryHandle
 * logs the command, times the delegated call, and logs the flag with the duration. On an exception
 * it writes a warning and rethrows, so callers see the same failure they would without the
 * wrapper.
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
sealed class CallLoggerForConcurrentUnbindObjectsFromConstructionCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, UnbindObjectsFromConstructionCommand>, IConcurrentRepositoryCommandHandler
{
    readonly ILogger _logger;
    readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, UnbindObjectsFromConstructionCommand> _item0;
    readonly IConcurrentRepositoryCommandHandler __item0;

    /// <summary>
    /// For a non-null object, construction fails with InvalidCastException when it does not
    /// implement both handler interfaces cast below.
    /// </summary>
    internal CallLoggerForConcurrentUnbindObjectsFromConstructionCommandHandler(object __value, ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        _item0 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, UnbindObjectsFromConstructionCommand>)__value;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;

    }
    public bool TryHandle(UnbindObjectsFromConstructionCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        var nameOfMethod = "Eldeza.Constructions.CommandHandlers.ConcurrentUnbindObjectsFromConstructionCommandHandler.TryHandle";
        var argumentsNameAndValue = new global::System.Text.StringBuilder();
        argumentsNameAndValue.Append($"Eldeza.Constructions.Commands.UnbindObjectsFromConstructionCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", nameOfMethod, argumentsNameAndValue.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // A false return is passed back as is and logged at debug level like a true one; this
            // wrapper does not treat it as an error.
            var returnValue = _item0.TryHandle(input, out output);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", nameOfMethod, returnValue, stopwatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", nameOfMethod, ex);
            // Rethrowing with a bare throw keeps the original stack trace, so the failure still
            // points into the inner handler.
            throw;
        }
    }

}

/*
 * Wraps a concurrent handler for InsertConstructionAsStructureChildCommand so that every call to
 * it is logged, without altering its result. Before delegating, TryHandle writes a debug entry
 * with the command's text. Afterwards it writes a second debug entry with the returned flag and
 * the elapsed time. When the inner call throws, it logs a warning and the exception continues to
 * the caller unchanged.
 */
namespace Eldeza.Constructions.CommandHandlers;

using global::Eldeza.Constructions.Commands;
using global::Eldeza.Interceptors;
using global::Eldeza.ModelsRepository.DataProvider;
using global::Eldeza.RepositoryCommands.Base;
using global::Eldeza.RepositoryCommands.Handlers.Base;
using global::Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

/// <summary>
/// Lets the debugger step through this wrapper's code instead of stopping in it.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentInsertConstructionAsStructureChildCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertConstructionAsStructureChildCommand>, IConcurrentRepositoryCommandHandler
{
    readonly ILogger _logger;
    readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertConstructionAsStructureChildCommand> _item0;
    readonly IConcurrentRepositoryCommandHandler __item0;

    internal CallLoggerForConcurrentInsertConstructionAsStructureChildCommandHandler(object __value, ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        _item0 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertConstructionAsStructureChildCommand>)__value;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;

    }
    public bool TryHandle(InsertConstructionAsStructureChildCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<ProductInstanceId> output)
    {
        var nameOfMethod = "Eldeza.Constructions.CommandHandlers.ConcurrentInsertConstructionAsStructureChildCommandHandler.TryHandle";
        var argumentsNameAndValue = new global::System.Text.StringBuilder();
        // The interpolation uses the command's ToString, so the logged text is only as informative
        // as that override; a null input appends nothing after "input = ".
        argumentsNameAndValue.Append($"Eldeza.Constructions.Commands.InsertConstructionAsStructureChildCommand input = {input} ");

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
            _logger.Warning("{MethodName} throws {@Exception}", nameOfMethod, ex);
            // A bare throw keeps the original stack trace; no elapsed time is logged on this path,
            // because the stopwatch is never stopped or read here.
            throw;
        }
    }

}

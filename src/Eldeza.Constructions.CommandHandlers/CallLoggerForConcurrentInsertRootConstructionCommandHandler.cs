/*
 * Logs and times each call to an inner concurrent handler for InsertRootConstructionCommand,
 * returning exactly what the inner handler returns. The object handed to the constructor is cast
 * to the generic and non-generic handler interfaces and kept in readonly fields together with the
 * logger. TryHandle uses only the generic one, logging before the call, after a normal return and
 * on an exception.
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

[DebuggerStepThrough]
[InterceptorProxyClass]
sealed class CallLoggerForConcurrentInsertRootConstructionCommandHandler
    : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertRootConstructionCommand>, IConcurrentRepositoryCommandHandler
{
    readonly ILogger _logger;
    readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertRootConstructionCommand> _item0;
    readonly IConcurrentRepositoryCommandHandler __item0;

    /// <summary>
    /// Both arguments pass through the null guard before anything is stored or cast.
    /// </summary>
    internal CallLoggerForConcurrentInsertRootConstructionCommandHandler(object __value, ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value);
        global::Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;

        _item0 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertRootConstructionCommand>)__value;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;

    }
    public bool TryHandle(InsertRootConstructionCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<ProductInstanceId> output)
    {
        var nameOfMethod = "Eldeza.Constructions.CommandHandlers.ConcurrentInsertRootConstructionCommandHandler.TryHandle";
        var argumentsNameAndValue = new global::System.Text.StringBuilder();
        argumentsNameAndValue.Append($"Eldeza.Constructions.Commands.InsertRootConstructionCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", nameOfMethod, argumentsNameAndValue.ToString());

        // The stopwatch starts just before the delegated call, so argument formatting and the
        // first log entry are not counted.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = _item0.TryHandle(input, out output);
            // It stops before the log call, so the time spent writing the entry is not included
            // either.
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

/*
 * Forwards construction-mappings analysis commands to a wrapped handler and records each call in
 * the log. The constructor checks both arguments and casts the handler object to the non-generic
 * and typed interfaces. TryHandle logs the input, then runs and times the typed handler. It logs
 * either the result with its duration or the exception, which is rethrown so callers see the same
 * failure.
 */
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.CommandHandlers;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Eldeza.RepositoryCommands.Base;
namespace Eldeza.Constructions.CommandHandlers;

#nullable enable

using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentAnalyzeConstructionMappingsCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.ConstructionMappingsAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeConstructionMappingsCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
/// <summary>
/// Non-generic view of the wrapped object, assigned from the same argument as the typed field.
/// </summary>
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler _innerHandler;
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.ConstructionMappingsAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeConstructionMappingsCommand> _typedInnerHandler;
private readonly Prisarix.Common.Logging.ILogger _logger;

internal CallLoggerForConcurrentAnalyzeConstructionMappingsCommandHandler(object __value, Prisarix.Common.Logging.ILogger logger)
{
Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
_logger = logger;
_innerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
// Fails with InvalidCastException unless the object implements this exact typed interface,
// including its output and command type arguments.
_typedInnerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.ConstructionMappingsAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeConstructionMappingsCommand>)__value;
}
public bool TryHandle(global::Eldeza.Constructions.Commands.AnalyzeConstructionMappingsCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<global::Eldeza.Constructions.Commands.ConstructionMappingsAnalysis> output)
{
const string methodName = @"Eldeza.Constructions.CommandHandlers.ConcurrentAnalyzeConstructionMappingsCommandHandler.TryHandle";
// Builds the arguments text for the entry log; the input's ToString decides what appears.
var stringBuilder = new StringBuilder();
stringBuilder.Append($"Eldeza.Constructions.Commands.AnalyzeConstructionMappingsCommand input = {input} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
// Not stopped on the exception path, so a failing call logs no duration.
var stopwatch = Stopwatch.StartNew();
try
{
var result = _typedInnerHandler.TryHandle(input, out output);
stopwatch.Stop();
_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
return result;
}
catch(Exception exception)
{
// Written after the failure and before the rethrow, so a failure produces this Warning instead of
// the second Debug entry.
_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
throw;
}
}
}

/*
 * Adds call logging around a handler that analyzes one construction mapping and reports through a
 * fallible output wrapper. The wrapped object arrives untyped and is cast once in the constructor.
 * Each TryHandle call writes a Debug entry with the input and times the inner call with a
 * Stopwatch. A second Debug entry then records the returned boolean and the whole milliseconds. An
 * exception is logged as a Warning and rethrown.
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
internal sealed class CallLoggerForConcurrentAnalyzeConstructionMappingCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.ConstructionMappingAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeConstructionMappingCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler _innerHandler;
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.ConstructionMappingAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeConstructionMappingCommand> _typedInnerHandler;
private readonly Prisarix.Common.Logging.ILogger _logger;

internal CallLoggerForConcurrentAnalyzeConstructionMappingCommandHandler(object __value, Prisarix.Common.Logging.ILogger logger)
{
// The guards run first, so a null argument throws before any field is assigned.
Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
_logger = logger;
_innerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
_typedInnerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.ConstructionMappingAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeConstructionMappingCommand>)__value;
}
public bool TryHandle(global::Eldeza.Constructions.Commands.AnalyzeConstructionMappingCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<global::Eldeza.Constructions.Commands.ConstructionMappingAnalysis> output)
{
// Fixed name of the wrapped handler's method, used as the MethodName value in every log entry this
// method writes.
const string methodName = @"Eldeza.Constructions.CommandHandlers.ConcurrentAnalyzeConstructionMappingCommandHandler.TryHandle";
var stringBuilder = new StringBuilder();
stringBuilder.Append($"Eldeza.Constructions.Commands.AnalyzeConstructionMappingCommand input = {input} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
var stopwatch = Stopwatch.StartNew();
try
{
// The fallible output is handed back unchanged and is not logged; when the result is false it may
// be null.
var result = _typedInnerHandler.TryHandle(input, out output);
// Stopped before the return log, so the reported milliseconds cover the inner call alone; for
// example, 2.7 ms is reported as 2.
stopwatch.Stop();
_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
return result;
}
catch(Exception exception)
{
_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
throw;
}
}
}

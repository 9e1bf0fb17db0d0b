/*
 * Wraps a clone-sources analysis handler so that each call is logged and timed. Its result, out
 * value and exceptions pass through unchanged. The constructor casts one object to two handler
 * interfaces. TryHandle logs the input at Debug and forwards the call to the typed view. It then
 * logs the boolean result with the elapsed milliseconds, or logs a Warning and rethrows.
 */
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.CommandHandlers;
using System.Text;
using System.Diagnostics.CodeAnalysis;
namespace Eldeza.Constructions.CommandHandlers;

#nullable enable

using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentAnalyzeConstructionCloneSourcesCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.Constructions.Commands.ConstructionCloneSourcesAnalysis, global::Eldeza.Constructions.Commands.AnalyzeConstructionCloneSourcesCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler _innerHandler;
/// <summary>
/// Same instance as _innerHandler; TryHandle forwards only through this typed view.
/// </summary>
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.Constructions.Commands.ConstructionCloneSourcesAnalysis, global::Eldeza.Constructions.Commands.AnalyzeConstructionCloneSourcesCommand> _typedInnerHandler;
private readonly Prisarix.Common.Logging.ILogger _logger;

internal CallLoggerForConcurrentAnalyzeConstructionCloneSourcesCommandHandler(object __value, Prisarix.Common.Logging.ILogger logger)
{
Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
_logger = logger;
// These casts throw InvalidCastException if the object lacks either interface, so a mismatched
// handler fails here rather than on its first call.
_innerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
_typedInnerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.Constructions.Commands.ConstructionCloneSourcesAnalysis, global::Eldeza.Constructions.Commands.AnalyzeConstructionCloneSourcesCommand>)__value;
}
public bool TryHandle(global::Eldeza.Constructions.Commands.AnalyzeConstructionCloneSourcesCommand input, [MaybeNullWhen(false)] out global::Eldeza.Constructions.Commands.ConstructionCloneSourcesAnalysis output)
{
const string methodName = @"Eldeza.Constructions.CommandHandlers.ConcurrentAnalyzeConstructionCloneSourcesCommandHandler.TryHandle";
var stringBuilder = new StringBuilder();
// Interpolation renders a null input as nothing after the equals sign.
stringBuilder.Append($"Eldeza.Constructions.Commands.AnalyzeConstructionCloneSourcesCommand input = {input} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
// Started after the entry log, so the cost of logging is not counted.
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
// This path logs no elapsed time, and the bare throw keeps the original stack trace.
_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
throw;
}
}
}

/*
 * Surrounds a handler for new root construction analysis with logging, without altering what it
 * returns or throws. A single object passed to the constructor supplies both interface views.
 * TryHandle emits an entry log, measures the typed inner TryHandle with a Stopwatch and emits a
 * return log with result and duration. Any exception is logged at Warning level before being
 * rethrown.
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

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding members instead of into them.
/// </summary>
[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentAnalyzeNewRootConstructionCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.NewRootConstructionAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeNewRootConstructionCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler _innerHandler;
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.NewRootConstructionAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeNewRootConstructionCommand> _typedInnerHandler;
private readonly Prisarix.Common.Logging.ILogger _logger;

/// <summary>
/// The logger is checked and stored before the casts, so a null logger throws before the handler
/// object is inspected.
/// </summary>
internal CallLoggerForConcurrentAnalyzeNewRootConstructionCommandHandler(object __value, Prisarix.Common.Logging.ILogger logger)
{
Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
_logger = logger;
_innerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
_typedInnerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.NewRootConstructionAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeNewRootConstructionCommand>)__value;
}
public bool TryHandle(global::Eldeza.Constructions.Commands.AnalyzeNewRootConstructionCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<global::Eldeza.Constructions.Commands.NewRootConstructionAnalysis> output)
{
// Names the wrapped handler's method rather than this proxy, so log entries read as calls to that
// handler.
const string methodName = @"Eldeza.Constructions.CommandHandlers.ConcurrentAnalyzeNewRootConstructionCommandHandler.TryHandle";
var stringBuilder = new StringBuilder();
stringBuilder.Append($"Eldeza.Constructions.Commands.AnalyzeNewRootConstructionCommand input = {input} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
var stopwatch = Stopwatch.StartNew();
try
{
// The out parameter is filled directly by the inner call, so the caller receives exactly what the
// inner handler set.
var result = _typedInnerHandler.TryHandle(input, out output);
stopwatch.Stop();
// ElapsedMilliseconds is a whole count, so calls under one millisecond log 0.
_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
return result;
}
catch(Exception exception)
{
// The exception object itself is the template argument; the bare throw that follows keeps its
// stack trace.
_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
throw;
}
}
}

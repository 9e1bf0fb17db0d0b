/*
 * Puts a logging layer in front of the root construction replacement analysis handler. The
 * constructor rejects null arguments and casts the given object to the non-generic and typed
 * handler interfaces. TryHandle then logs the incoming command, times the typed handler's
 * TryHandle and logs the boolean it returned with the elapsed time. A thrown exception is logged
 * as a Warning and propagates unchanged to the caller.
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
internal sealed class CallLoggerForConcurrentAnalyzeRootConstructionReplacementCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.RootConstructionReplacementAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeRootConstructionReplacementCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
/// <summary>
/// Holds the wrapped object through the non-generic interface that this proxy also implements.
/// </summary>
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler _innerHandler;
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.RootConstructionReplacementAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeRootConstructionReplacementCommand> _typedInnerHandler;
private readonly Prisarix.Common.Logging.ILogger _logger;

internal CallLoggerForConcurrentAnalyzeRootConstructionReplacementCommandHandler(object __value, Prisarix.Common.Logging.ILogger logger)
{
Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
_logger = logger;
_innerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
// A handler object that does not implement this typed interface makes construction fail with
// InvalidCastException.
_typedInnerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.Constructions.Commands.RootConstructionReplacementAnalysis>, global::Eldeza.Constructions.Commands.AnalyzeRootConstructionReplacementCommand>)__value;
}
public bool TryHandle(global::Eldeza.Constructions.Commands.AnalyzeRootConstructionReplacementCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<global::Eldeza.Constructions.Commands.RootConstructionReplacementAnalysis> output)
{
// Constant string, so renaming the wrapped handler does not change it.
const string methodName = @"Eldeza.Constructions.CommandHandlers.ConcurrentAnalyzeRootConstructionReplacementCommandHandler.TryHandle";
var stringBuilder = new StringBuilder();
stringBuilder.Append($"Eldeza.Constructions.Commands.AnalyzeRootConstructionReplacementCommand input = {input} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
// Timing starts only after the entry log is written and stops right after the inner call, so
// neither log entry is counted.
var stopwatch = Stopwatch.StartNew();
try
{
var result = _typedInnerHandler.TryHandle(input, out output);
stopwatch.Stop();
// Only the boolean is logged; the analysis output, which may be null on false, is not written to
// the log.
_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
return result;
}
catch(Exception exception)
{
_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
// Rethrows the same exception with its stack trace intact.
throw;
}
}
}

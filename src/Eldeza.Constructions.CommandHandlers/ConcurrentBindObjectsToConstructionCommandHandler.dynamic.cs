/*
 * Logs and times calls to the handler that binds objects to a construction, whose output carries
 * no data beyond the fallible wrapper. The constructor casts the supplied handler object to two
 * interface types after null checks. TryHandle writes an entry log with the command and forwards
 * to the typed handler. It then writes the result and elapsed milliseconds, or a Warning for an
 * exception, which it rethrows.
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
/// DebuggerStepThrough keeps the debugger from stopping inside this forwarding code.
/// </summary>
[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentBindObjectsToConstructionCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Constructions.Commands.BindObjectsToConstructionCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler _innerHandler;
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Constructions.Commands.BindObjectsToConstructionCommand> _typedInnerHandler;
private readonly Prisarix.Common.Logging.ILogger _logger;

/// <summary>
/// Both fields come from __value, so the proxy wraps exactly one handler instance.
/// </summary>
internal CallLoggerForConcurrentBindObjectsToConstructionCommandHandler(object __value, Prisarix.Common.Logging.ILogger logger)
{
Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
_logger = logger;
_innerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
_typedInnerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Constructions.Commands.BindObjectsToConstructionCommand>)__value;
}
public bool TryHandle(global::Eldeza.Constructions.Commands.BindObjectsToConstructionCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput> output)
{
const string methodName = @"Eldeza.Constructions.CommandHandlers.ConcurrentBindObjectsToConstructionCommandHandler.TryHandle";
var stringBuilder = new StringBuilder();
// Each argument is appended with a trailing space; this method has only the single input.
stringBuilder.Append($"Eldeza.Constructions.Commands.BindObjectsToConstructionCommand input = {input} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
// Measures only the forwarded call, not the entry log above it.
var stopwatch = Stopwatch.StartNew();
try
{
// The out value is passed back unchanged; on false it may be null, as the MaybeNullWhen attribute
// allows.
var result = _typedInnerHandler.TryHandle(input, out output);
stopwatch.Stop();
_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
return result;
}
catch(Exception exception)
{
// On failure no duration is logged, because the Stopwatch is stopped only on the success path.
_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
throw;
}
}
}

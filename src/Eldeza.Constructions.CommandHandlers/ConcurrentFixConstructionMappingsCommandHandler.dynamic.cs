/*
 * Adds logging around the handler that fixes construction mappings, which returns an empty payload
 * inside a fallible wrapper. The constructor checks its arguments and casts the handler object to
 * the non-generic and typed interfaces. Each TryHandle call records the input and forwards it to
 * the typed handler. It then records the result with its duration, or records the exception at
 * Warning level and rethrows it.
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
internal sealed class CallLoggerForConcurrentFixConstructionMappingsCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Constructions.Commands.FixConstructionMappingsCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
/// <summary>
/// The same object as the typed field, kept through the interface that this class also implements.
/// </summary>
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler _innerHandler;
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Constructions.Commands.FixConstructionMappingsCommand> _typedInnerHandler;
private readonly Prisarix.Common.Logging.ILogger _logger;

internal CallLoggerForConcurrentFixConstructionMappingsCommandHandler(object __value, Prisarix.Common.Logging.ILogger logger)
{
Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
_logger = logger;
_innerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
// If the object does not implement this typed interface, construction fails here with
// InvalidCastException.
_typedInnerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Constructions.Commands.FixConstructionMappingsCommand>)__value;
}
public bool TryHandle(global::Eldeza.Constructions.Commands.FixConstructionMappingsCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput> output)
{
// Names the wrapped handler's method, so log entries are attributed to that handler.
const string methodName = @"Eldeza.Constructions.CommandHandlers.ConcurrentFixConstructionMappingsCommandHandler.TryHandle";
var stringBuilder = new StringBuilder();
stringBuilder.Append($"Eldeza.Constructions.Commands.FixConstructionMappingsCommand input = {input} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
// Started after the entry log and stopped before the return log, so only the inner call is
// measured.
var stopwatch = Stopwatch.StartNew();
try
{
var result = _typedInnerHandler.TryHandle(input, out output);
stopwatch.Stop();
// ElapsedMilliseconds truncates, so a 0.8 ms call is logged as 0.
_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
return result;
}
catch(Exception exception)
{
_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
// The bare throw keeps the original stack trace after the Warning.
throw;
}
}
}

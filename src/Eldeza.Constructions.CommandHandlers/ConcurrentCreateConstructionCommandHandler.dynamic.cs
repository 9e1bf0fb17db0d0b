/*
 * Logs every call to the construction-creation handler, whose fallible output carries a ModelId.
 * The handler arrives as an object and is cast in the constructor to both handler interfaces.
 * TryHandle writes the command to a Debug entry and runs the typed handler under a Stopwatch. It
 * then writes the result and elapsed whole milliseconds, or logs a Warning and rethrows on an
 * exception.
 */
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.CommandHandlers;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Eldeza.RepositoryCommands.Base;
using Eldeza.ModelsRepository.DataProvider;
namespace Eldeza.Constructions.CommandHandlers;

#nullable enable

using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentCreateConstructionCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.ModelsRepository.DataProvider.ModelId>, global::Eldeza.Constructions.Commands.CreateConstructionCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler _innerHandler;
/// <summary>
/// Typed view of the wrapped handler; its output is the fallible wrapper around a ModelId.
/// </summary>
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.ModelsRepository.DataProvider.ModelId>, global::Eldeza.Constructions.Commands.CreateConstructionCommand> _typedInnerHandler;
private readonly Prisarix.Common.Logging.ILogger _logger;

internal CallLoggerForConcurrentCreateConstructionCommandHandler(object __value, Prisarix.Common.Logging.ILogger logger)
{
// A null argument throws here, before any field is set.
Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
_logger = logger;
_innerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
// Throws InvalidCastException if the object does not implement the handler interface with exactly
// these type arguments.
_typedInnerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.ModelsRepository.DataProvider.ModelId>, global::Eldeza.Constructions.Commands.CreateConstructionCommand>)__value;
}
public bool TryHandle(global::Eldeza.Constructions.Commands.CreateConstructionCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<ModelId> output)
{
const string methodName = @"Eldeza.Constructions.CommandHandlers.ConcurrentCreateConstructionCommandHandler.TryHandle";
var stringBuilder = new StringBuilder();
// Appends the input's ToString; a null command contributes an empty value.
stringBuilder.Append($"Eldeza.Constructions.Commands.CreateConstructionCommand input = {input} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
var stopwatch = Stopwatch.StartNew();
try
{
// The created id, if any, reaches the caller only through output; the return log records the
// boolean alone.
var result = _typedInnerHandler.TryHandle(input, out output);
stopwatch.Stop();
_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
return result;
}
catch(Exception exception)
{
// Logged before rethrowing, with no timing, because the Stopwatch is stopped only after a normal
// return.
_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
throw;
}
}
}

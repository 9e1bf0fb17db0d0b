/*
 * Wraps the change-construction-bindings handler with call logging and leaves its behaviour
 * unchanged. After null checks, the constructor casts the supplied object to the non-generic and
 * typed handler interfaces. TryHandle logs the input, times the typed handler's TryHandle and logs
 * the boolean result with the duration in milliseconds. An exception is logged at Warning level
 * and then rethrown as is.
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
internal sealed class CallLoggerForConcurrentChangeConstructionBindingsCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Constructions.Commands.ChangeConstructionBindingsCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
/// <summary>
/// Untyped handler view cast from the same object as _typedInnerHandler.
/// </summary>
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler _innerHandler;
private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Constructions.Commands.ChangeConstructionBindingsCommand> _typedInnerHandler;
private readonly Prisarix.Common.Logging.ILogger _logger;

internal CallLoggerForConcurrentChangeConstructionBindingsCommandHandler(object __value, Prisarix.Common.Logging.ILogger logger)
{
// Null checks precede the casts, so a null handler gives an argument error rather than a cast or
// null-reference failure.
Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
_logger = logger;
_innerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
_typedInnerHandler = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Constructions.Commands.ChangeConstructionBindingsCommand>)__value;
}
public bool TryHandle(global::Eldeza.Constructions.Commands.ChangeConstructionBindingsCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput> output)
{
// Used as the MethodName argument in the entry, return and exception entries alike.
const string methodName = @"Eldeza.Constructions.CommandHandlers.ConcurrentChangeConstructionBindingsCommandHandler.TryHandle";
var stringBuilder = new StringBuilder();
stringBuilder.Append($"Eldeza.Constructions.Commands.ChangeConstructionBindingsCommand input = {input} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
// Starts after the entry log, so only the inner call and the following Stop are timed.
var stopwatch = Stopwatch.StartNew();
try
{
// Whatever the inner handler writes to output is returned to the caller unaltered.
var result = _typedInnerHandler.TryHandle(input, out output);
stopwatch.Stop();
_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
return result;
}
catch(Exception exception)
{
// The Warning carries the exception object; the bare throw then rethrows it with its original
// stack trace.
_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
throw;
}
}
}

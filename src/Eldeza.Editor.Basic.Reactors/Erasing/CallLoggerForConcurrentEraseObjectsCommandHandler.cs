/*
 * Logging proxy around a handler of erase-objects commands. TryHandle logs the call and its input
 * at debug level and forwards it to the wrapped handler. It then logs the result and the elapsed
 * milliseconds. If the wrapped handler throws, the exception is logged as a warning and rethrown
 * unchanged.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentEraseObjectsCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, EraseObjectsCommand>,
                                                                          IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler _decorated;
    private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, EraseObjectsCommand> _typedDecorated;
    private readonly ILogger _logger;

    /// <summary>
    /// The wrapped handler arrives as object and is cast to both handler interfaces, so an instance
    /// that implements only one of them fails here with an invalid cast.
    /// </summary>
    internal CallLoggerForConcurrentEraseObjectsCommandHandler(object decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _decorated = (IConcurrentRepositoryCommandHandler)decorated;
        _typedDecorated = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, EraseObjectsCommand>)decorated;
    }

    public bool TryHandle(EraseObjectsCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        // The logged name is that of the wrapped handler's method, so log entries read as calls to
        // it rather than to this proxy.
        const string methodName = "Eldeza.Editor.Basic.Reactors.Erasing.ConcurrentEraseObjectsCommandHandler.TryHandle";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Editor.Basic.Events.Erasing.EraseObjectsCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _typedDecorated.TryHandle(input, out output);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch(Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace for callers.
            throw;
        }
    }
}

/*
 * Adds logging around a concurrent handler that binds a leader position to a product instance.
 * Each TryHandle call writes a debug line with the command, times the forwarded call with a
 * Stopwatch, then writes a debug line with the bool result and the elapsed time. If the wrapped
 * handler throws, a warning with the exception is written and the exception propagates.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Leaders;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentBindLeaderPositionToProductInstanceCommandHandler :
    IConcurrentRepositoryCommandHandler<
        IFallibleCommandOutput<EmptyOutput>,
        BindLeaderPositionToProductInstanceCommand>,
    IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler handler;

    /// <summary>
    /// TryHandle forwards to this field; it holds the constructor's value cast to the typed
    /// interface.
    /// </summary>
    private readonly IConcurrentRepositoryCommandHandler<
        IFallibleCommandOutput<EmptyOutput>,
        BindLeaderPositionToProductInstanceCommand>
        concurrentBindLeaderPositionToProductInstanceCommandHandler;

    private readonly ILogger logger;

    internal CallLoggerForConcurrentBindLeaderPositionToProductInstanceCommandHandler(
        object value, ILogger logger)
    {
        // Both arguments pass through the Guard checks before anything is stored.
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this.logger = logger;

        handler = (IConcurrentRepositoryCommandHandler)value;
        concurrentBindLeaderPositionToProductInstanceCommandHandler =
            (IConcurrentRepositoryCommandHandler<
                IFallibleCommandOutput<EmptyOutput>,
                BindLeaderPositionToProductInstanceCommand>)value;
    }

    public bool TryHandle(BindLeaderPositionToProductInstanceCommand input,
        [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        const string MethodName = "Eldeza.Editor.Basic.Reactors.Leaders." +
                                  "ConcurrentBindLeaderPositionToProductInstanceCommandHandler.TryHandle";

        var sb = new StringBuilder();
        sb.Append(
            $"Eldeza.Editor.Basic.Events.Leaders.BindLeaderPositionToProductInstanceCommand input = {input} ");
        logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var sw = Stopwatch.StartNew();
        try
        {
            // The out parameter is handed straight through, so whatever the wrapped handler
            // assigns to output is what the caller receives.
            var result =
                concurrentBindLeaderPositionToProductInstanceCommandHandler.TryHandle(
                    input, out output);

            sw.Stop();
            logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                MethodName, result, sw.ElapsedMilliseconds);

            return result;
        }
        catch (Exception e)
        {
            // On this path the stopwatch is never stopped and no elapsed time is logged; only the
            // method name and the exception are written.
            logger.Warning("{MethodName} throws {@Exception}", MethodName, e);

            throw;
        }
    }
}

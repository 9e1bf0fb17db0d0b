/*
 * Wraps the concurrent handler that answers GetLeaderTemplatesWithMatchingInfoCommand with a
 * fallible LeaderTemplatesMatchingInfo output, logging at debug level on entry and on successful
 * exit and at warning level on an exception. TryHandle builds the argument text, starts a
 * Stopwatch, forwards to the typed handler cast from the constructor's object, and returns its
 * result and output untouched.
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
internal sealed class CallLoggerForConcurrentGetLeaderTemplatesWithMatchingInfoCommandHandler :
    IConcurrentRepositoryCommandHandler<
        IFallibleCommandOutput<LeaderTemplatesMatchingInfo>,
        GetLeaderTemplatesWithMatchingInfoCommand>,
    IConcurrentRepositoryCommandHandler
{
    /// <summary>
    /// Kept alongside the typed field; both refer to the wrapped object passed to the constructor.
    /// </summary>
    private readonly IConcurrentRepositoryCommandHandler handler;

    private readonly IConcurrentRepositoryCommandHandler<
        IFallibleCommandOutput<LeaderTemplatesMatchingInfo>,
        GetLeaderTemplatesWithMatchingInfoCommand>
        concurrentGetLeaderTemplatesWithMatchingInfoCommandHandler;

    private readonly ILogger logger;

    internal CallLoggerForConcurrentGetLeaderTemplatesWithMatchingInfoCommandHandler(
        object value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this.logger = logger;

        handler = (IConcurrentRepositoryCommandHandler)value;
        concurrentGetLeaderTemplatesWithMatchingInfoCommandHandler =
            (IConcurrentRepositoryCommandHandler<
                IFallibleCommandOutput<LeaderTemplatesMatchingInfo>,
                GetLeaderTemplatesWithMatchingInfoCommand>)value;
    }

    public bool TryHandle(GetLeaderTemplatesWithMatchingInfoCommand input,
        [MaybeNullWhen(false)] out IFallibleCommandOutput<LeaderTemplatesMatchingInfo>
            output)
    {
        const string MethodName = "Eldeza.Editor.Basic.Reactors.Leaders." +
                                  "ConcurrentGetLeaderTemplatesWithMatchingInfoCommandHandler.TryHandle";

        // Each argument is appended as "<full type name> <name> = <value> " with a trailing space;
        // this method has a single entry.
        var sb = new StringBuilder();
        sb.Append(
            $"Eldeza.Editor.Basic.Events.Leaders.GetLeaderTemplatesWithMatchingInfoCommand input = {input} ");
        logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var sw = Stopwatch.StartNew();
        try
        {
            var result =
                concurrentGetLeaderTemplatesWithMatchingInfoCommandHandler.TryHandle(
                    input, out
                        output);

            sw.Stop();
            // Only the bool result is logged; the matching info in output never reaches the log,
            // even when the call succeeds.
            logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                MethodName, result, sw.ElapsedMilliseconds);

            return result;
        }
        catch (Exception e)
        {
            // Every exception type is caught, logged and rethrown, so the exception still reaches
            // the caller after the warning is written.
            logger.Warning("{MethodName} throws {@Exception}", MethodName, e);

            throw;
        }
    }
}

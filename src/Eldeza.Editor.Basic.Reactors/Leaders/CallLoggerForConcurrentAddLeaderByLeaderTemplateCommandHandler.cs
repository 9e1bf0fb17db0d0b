/*
 * Wraps an add-leader-by-template command handler so each TryHandle call is logged at debug level
 * on entry and on exit with its duration, and at warning level when it throws. The constructor
 * takes one untyped object and casts it to both handler interfaces this class itself implements.
 * TryHandle forwards to the typed view and passes the result and output back unchanged.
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

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper, so stepping into a call lands in
/// the wrapped handler.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentAddLeaderByLeaderTemplateCommandHandler :
    IConcurrentRepositoryCommandHandler<
        IFallibleCommandOutput<EmptyOutput>,
        AddLeaderByLeaderTemplateCommand>,
    IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler handler;

    private readonly IConcurrentRepositoryCommandHandler<
        IFallibleCommandOutput<EmptyOutput>,
        AddLeaderByLeaderTemplateCommand> concurrentAddLeaderByLeaderTemplateCommandHandler;

    private readonly ILogger logger;

    internal CallLoggerForConcurrentAddLeaderByLeaderTemplateCommandHandler(object value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this.logger = logger;

        // Both casts target the same object; if it lacks either interface, construction fails with
        // an InvalidCastException.
        handler = (IConcurrentRepositoryCommandHandler)value;
        concurrentAddLeaderByLeaderTemplateCommandHandler =
            (IConcurrentRepositoryCommandHandler<
                IFallibleCommandOutput<EmptyOutput>,
                AddLeaderByLeaderTemplateCommand>)value;
    }

    public bool TryHandle(AddLeaderByLeaderTemplateCommand input,
        [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        const string MethodName = "Eldeza.Editor.Basic.Reactors.Leaders." +
                                  "ConcurrentAddLeaderByLeaderTemplateCommandHandler.TryHandle";

        var sb = new StringBuilder();
        sb.Append(
            $"Eldeza.Editor.Basic.Events.Leaders.AddLeaderByLeaderTemplateCommand input = {input} ");
        // Only the command is logged here; the wrapped handler's result appears in the exit
        // message.
        logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var sw = Stopwatch.StartNew();
        try
        {
            var result =
                concurrentAddLeaderByLeaderTemplateCommandHandler.TryHandle(input, out
                    output);

            sw.Stop();
            logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                MethodName, result, sw.ElapsedMilliseconds);

            return result;
        }
        catch (Exception e)
        {
            logger.Warning("{MethodName} throws {@Exception}", MethodName, e);

            // A bare throw rethrows with the original stack trace, so callers see the wrapped
            // handler's exception rather than one raised here.
            throw;
        }
    }
}

/*
 * Logs calls into a concurrent ConvertLeaderTemplatesCommand handler whose output is EmptyOutput,
 * so the exit log carries only the success flag and the timing. The constructor casts one object
 * to both implemented handler interfaces, and TryHandle delegates to the typed one between its
 * entry and exit log lines.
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
internal sealed class CallLoggerForConcurrentConvertLeaderTemplateCommandHandler :
    IConcurrentRepositoryCommandHandler<EmptyOutput, ConvertLeaderTemplatesCommand>,
    IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler handler;

    private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, ConvertLeaderTemplatesCommand>
        concurrentConvertLeaderTemplateCommandHandler;

    private readonly ILogger logger;

    /// <summary>
    /// Callers must pass an object implementing both handler interfaces for this command; a partial
    /// implementation fails at the cast rather than at the first call.
    /// </summary>
    internal CallLoggerForConcurrentConvertLeaderTemplateCommandHandler(object value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this.logger = logger;

        handler = (IConcurrentRepositoryCommandHandler)value;
        concurrentConvertLeaderTemplateCommandHandler =
            (IConcurrentRepositoryCommandHandler<EmptyOutput, ConvertLeaderTemplatesCommand>)value;
    }

    public bool TryHandle(ConvertLeaderTemplatesCommand input,
        [MaybeNullWhen(false)] out EmptyOutput output)
    {
        const string MethodName =
            "Eldeza.Editor.Basic.Reactors.Leaders.ConcurrentConvertLeaderTemplateCommandHandler.TryHandle";

        var sb = new StringBuilder();
        sb.Append(
            $"Eldeza.Editor.Basic.Events.Leaders.ConvertLeaderTemplatesCommand input = {input} ");
        logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        // The stopwatch starts after the entry log is written, so the logged time covers only the
        // wrapped call.
        var sw = Stopwatch.StartNew();
        try
        {
            var result =
                concurrentConvertLeaderTemplateCommandHandler.TryHandle(input, out
                    output);

            sw.Stop();
            // ElapsedMilliseconds counts whole milliseconds, so a call lasting 2.9 ms is logged as
            // 2.
            logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                MethodName, result, sw.ElapsedMilliseconds);

            return result;
        }
        catch (Exception e)
        {
            logger.Warning("{MethodName} throws {@Exception}", MethodName, e);

            throw;
        }
    }
}

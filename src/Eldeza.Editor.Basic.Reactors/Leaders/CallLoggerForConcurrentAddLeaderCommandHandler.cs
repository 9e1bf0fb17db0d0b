/*
 * Decorates a concurrent handler of AddLeaderCommand with call logging. It writes a debug entry
 * line holding the command's text, a debug exit line with the returned flag and elapsed whole
 * milliseconds, and a warning carrying any exception before it is rethrown. The wrapped object
 * arrives as object and is cast once to each handler interface.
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
internal sealed class CallLoggerForConcurrentAddLeaderCommandHandler :
    IConcurrentRepositoryCommandHandler<EmptyOutput, AddLeaderCommand>,
    IConcurrentRepositoryCommandHandler
{
    /// <summary>
    /// Same instance as the typed field below, viewed through the non-generic handler interface.
    /// </summary>
    private readonly IConcurrentRepositoryCommandHandler handler;

    private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, AddLeaderCommand>
        concurrentAddLeaderCommandHandler;

    private readonly ILogger logger;

    internal CallLoggerForConcurrentAddLeaderCommandHandler(object value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this.logger = logger;

        handler = (IConcurrentRepositoryCommandHandler)value;
        concurrentAddLeaderCommandHandler =
            (IConcurrentRepositoryCommandHandler<EmptyOutput, AddLeaderCommand>)value;
    }

    public bool TryHandle(AddLeaderCommand input,
        [MaybeNullWhen(false)] out EmptyOutput output)
    {
        // The logged name drops the CallLoggerFor prefix, so log lines name the wrapped handler's
        // method.
        const string MethodName =
            "Eldeza.Editor.Basic.Reactors.Leaders.ConcurrentAddLeaderCommandHandler.TryHandle";

        var sb = new StringBuilder();
        // Interpolation calls input's ToString on every call; a null input becomes an empty
        // string, giving "input =  ".
        sb.Append($"Eldeza.Editor.Basic.Events.Leaders.AddLeaderCommand input = {input} ");
        logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());

        var sw = Stopwatch.StartNew();
        try
        {
            var result =
                concurrentAddLeaderCommandHandler.TryHandle(input, out output);

            sw.Stop();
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

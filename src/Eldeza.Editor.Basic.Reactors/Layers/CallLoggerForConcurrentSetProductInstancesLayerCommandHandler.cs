/*
 * Wraps the SetProductInstancesLayerCommand handler with call logging. Each call logs the method
 * name and input, times the inner handler, and logs the boolean result and elapsed milliseconds.
 * Only that boolean is logged. A fallible output that carries a failure, with the flag still true,
 * does not show up in this log. Exceptions are logged as warnings and rethrown.
 */
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Handlers.Base;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Layers;

[InterceptorProxyClass]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentSetProductInstancesLayerCommandHandler
    : IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Basic.Events.Layers.SetProductInstancesLayerCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Basic.Events.Layers.SetProductInstancesLayerCommand> __item1;
    private readonly ILogger _logger;

    /// <summary>
    /// The single object passed in is stored under two interface types. Both casts must succeed, or
    /// construction throws.
    /// </summary>
    internal CallLoggerForConcurrentSetProductInstancesLayerCommandHandler(object __value, ILogger logger)
    {
        _ = Guard.ThrowIf.Argument.IsNull(__value);
        _ = Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;

        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Basic.Events.Layers.SetProductInstancesLayerCommand>)__value;
    }

    public bool TryHandle(global::Eldeza.Editor.Basic.Events.Layers.SetProductInstancesLayerCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<Eldeza.RepositoryCommands.Base.EmptyOutput> output)
    {
        // The method name is a fixed string for the wrapped handler, not something computed from
        // the call.
        var __methodName = "Eldeza.Editor.Basic.Reactors.Layers.ConcurrentSetProductInstancesLayerCommandHandler.TryHandle";
        var __argsBuilder = new global::System.Text.StringBuilder();
        __argsBuilder.Append($"Eldeza.Editor.Basic.Events.Layers.SetProductInstancesLayerCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());

        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            // The inner handler sets output directly, so the wrapper passes the fallible result
            // through untouched.
            var __result = __item1.TryHandle(input, out output);

            __stopWatch.Stop();

            // The elapsed time is in whole milliseconds, so a call shorter than one millisecond
            // logs 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);

            return __result;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

            // A bare throw keeps the inner stack trace for callers and diagnostics.
            throw;
        }
    }
}

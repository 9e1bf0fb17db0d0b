/*
 * Adds call logging around the ResetProductInstancesLayerCommand handler. Each call logs the
 * method name and the input at debug level, runs the inner handler under a stopwatch, and logs the
 * returned flag with the elapsed milliseconds. An exception is logged as a warning, then rethrown
 * unchanged.
 */
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Handlers.Base;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Layers;

[InterceptorProxyClass]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentResetProductInstancesLayerCommandHandler
    : IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.Layers.ResetProductInstancesLayerCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.Layers.ResetProductInstancesLayerCommand> __item1;
    private readonly ILogger _logger;

    /// <summary>
    /// Both casts are made on the same object, so the value passed in must implement the generic
    /// and the non-generic handler interface.
    /// </summary>
    internal CallLoggerForConcurrentResetProductInstancesLayerCommandHandler(object __value, ILogger logger)
    {
        _ = Guard.ThrowIf.Argument.IsNull(__value);
        _ = Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;

        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.Layers.ResetProductInstancesLayerCommand>)__value;
    }

    public bool TryHandle(global::Eldeza.Editor.Basic.Events.Layers.ResetProductInstancesLayerCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.EmptyOutput output)
    {
        // This names the inner handler's method, so log entries match the handler being wrapped.
        var __methodName = "Eldeza.Editor.Basic.Reactors.Layers.ConcurrentResetProductInstancesLayerCommandHandler.TryHandle";
        var __argsBuilder = new global::System.Text.StringBuilder();
        // The input is written using its ToString form. A null input would show as empty text here
        // before the inner handler's own null check runs.
        __argsBuilder.Append($"Eldeza.Editor.Basic.Events.Layers.ResetProductInstancesLayerCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());

        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var __result = __item1.TryHandle(input, out output);

            // Stopping the stopwatch before logging keeps logging time out of the measurement.
            __stopWatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);

            return __result;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

            // The exception is rethrown as is, so the inner handler's failure reaches the caller
            // without change.
            throw;
        }
    }
}

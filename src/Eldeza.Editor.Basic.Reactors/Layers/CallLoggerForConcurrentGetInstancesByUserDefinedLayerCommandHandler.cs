/*
 * Adds call logging around the GetInstancesByUserDefinedLayerCommand handler. TryHandle writes a
 * debug entry with the method name and the input's text form, times the inner handler's TryHandle
 * with a stopwatch, then logs the boolean result and the elapsed milliseconds. If the inner call
 * throws, the exception is logged as a warning and rethrown, so callers see the same outcome as
 * when calling the inner handler directly.
 */
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Handlers.Base;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Layers;

[InterceptorProxyClass]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentGetInstancesByUserDefinedLayerCommandHandler
    : IConcurrentRepositoryCommandHandler<global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId>, global::Eldeza.Editor.Basic.Events.Layers.GetInstancesByUserDefinedLayerCommand>, IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId>, global::Eldeza.Editor.Basic.Events.Layers.GetInstancesByUserDefinedLayerCommand> __item1;
    private readonly ILogger _logger;

    /// <summary>
    /// The wrapped handler arrives as object and is cast to both handler interfaces. An object that
    /// implements neither fails here with InvalidCastException, not later at call time.
    /// </summary>
    internal CallLoggerForConcurrentGetInstancesByUserDefinedLayerCommandHandler(object __value, ILogger logger)
    {
        _ = Guard.ThrowIf.Argument.IsNull(__value);
        _ = Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;

        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId>, global::Eldeza.Editor.Basic.Events.Layers.GetInstancesByUserDefinedLayerCommand>)__value;
    }

    public bool TryHandle(global::Eldeza.Editor.Basic.Events.Layers.GetInstancesByUserDefinedLayerCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.ProductInstanceId> output)
    {
        // The logged name is the inner handler's method, not this wrapper's, so log entries read
        // as if they came from the inner handler.
        var __methodName = "Eldeza.Editor.Basic.Reactors.Layers.ConcurrentGetInstancesByUserDefinedLayerCommandHandler.TryHandle";
        var __argsBuilder = new global::System.Text.StringBuilder();
        __argsBuilder.Append($"Eldeza.Editor.Basic.Events.Layers.GetInstancesByUserDefinedLayerCommand input = {input} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());

        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            // The out value comes straight from the inner handler; the wrapper never inspects or
            // logs the list.
            var __result = __item1.TryHandle(input, out output);

            // The stopwatch is stopped before logging, so the elapsed time covers only the inner
            // call.
            __stopWatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);

            return __result;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);

            // A bare throw keeps the original stack trace. No elapsed time is logged on this path.
            throw;
        }
    }
}

/*
 * Wraps an IInnerInstancesProvider so that each GetInstancesInInstance call is logged at Debug
 * level with its arguments before being forwarded unchanged, and logged again with its result and
 * elapsed milliseconds. If the inner call throws, a Warning carrying the exception is written and
 * the same exception is rethrown, so callers see the same results and failures with or without the
 * wrapper. DebuggerStepThrough makes the debugger step over this code instead of into it.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.Pipeline.BimBlocks;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForInnerInstancesProvider : IInnerInstancesProvider
{
    private readonly IInnerInstancesProvider _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are rejected when null, so neither field is null after construction.
    /// </summary>
    internal CallLoggerForInnerInstancesProvider(IInnerInstancesProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _decorated = __value;
    }

    public IReadOnlySet<ProductInstanceId> GetInstancesInInstance(
        ProductInstanceId instance,
        IDependenciesEvaluator evaluator,
        IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceDependency,
        IDependency<IConcurrentNestedInstancesOfProductProvider> nestedInstancesOfProductDependency,
        IDependency<IConcurrentPrototypeCountProvider> prototypeCountDependency)
    {
        // The logged name points at InnerInstancesProvider, not at this wrapper.
        var methodName = "Eldeza.Pipeline.BimBlocks.InnerInstancesProvider.GetInstancesInInstance";

        var arguments = new StringBuilder();
        // Each argument is rendered through string interpolation, that is its ToString, with its
        // full type and parameter name in front.
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId instance = {instance} ");
        arguments.Append($"Eldeza.Pipeline.IDependenciesEvaluator evaluator = {evaluator} ");
        arguments.Append($"Eldeza.Pipeline.IDependency<Eldeza.Pipeline.BimBlocks.IConcurrentProductOfInstanceProvider> productOfInstanceDependency = {productOfInstanceDependency} ");
        arguments.Append($"Eldeza.Pipeline.IDependency<Eldeza.Pipeline.BimBlocks.IConcurrentNestedInstancesOfProductProvider> nestedInstancesOfProductDependency = {nestedInstancesOfProductDependency} ");
        arguments.Append($"Eldeza.Pipeline.IDependency<Eldeza.Pipeline.BimBlocks.IConcurrentPrototypeCountProvider> prototypeCountDependency = {prototypeCountDependency} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // The stopwatch times only the forwarded call, and it is stopped before the result is
        // logged so logging time is not counted.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _decorated.GetInstancesInInstance(instance, evaluator, productOfInstanceDependency,
                nestedInstancesOfProductDependency, prototypeCountDependency);
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the exception with its original stack trace; no elapsed time
            // is logged on this path.
            throw;
        }
    }
}

/*
 * Decorates an IInstancesAffectedByModelsProvider so that both of its methods are logged around a
 * forwarded call. Each call writes a Debug entry listing the arguments, times the inner call with
 * a Stopwatch, and then writes either a Debug entry with the result and milliseconds or a Warning
 * with the exception followed by a rethrow. Results and exceptions pass through unchanged. The
 * wrapper keeps no state besides the decorated instance and the logger.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.Pipeline.BimBlocks;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForInstancesAffectedByModelsProvider : IInstancesAffectedByModelsProvider
{
    private readonly IInstancesAffectedByModelsProvider _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// A null for either argument is rejected before any field is assigned.
    /// </summary>
    internal CallLoggerForInstancesAffectedByModelsProvider(IInstancesAffectedByModelsProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _decorated = __value;
    }

    /// <summary>
    /// Logged under the GetInstancesOfModels name of InstancesAffectedByModelsProvider; the models
    /// set, evaluator, dependency and prototype-count function are passed straight through to the
    /// decorated instance.
    /// </summary>
    public HashSet<ProductInstanceId> GetInstancesOfModels(HashSet<ModelId> models,
        IDependenciesEvaluator evaluator,
        IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
        Func<ProductInstanceId, uint?> prototypeCountFunc)
    {
        var methodName = "Eldeza.Pipeline.BimBlocks.InstancesAffectedByModelsProvider.GetInstancesOfModels";

        var arguments = new StringBuilder();
        // models and prototypeCountFunc are interpolated through their ToString, which for a
        // HashSet and for a delegate yields the type name rather than the contents.
        arguments.Append($"System.Collections.Generic.HashSet<Eldeza.ModelsRepository.DataProvider.ModelId> models = {models} ");
        arguments.Append($"Eldeza.Pipeline.IDependenciesEvaluator evaluator = {evaluator} ");
        arguments.Append($"Eldeza.Pipeline.IDependency<Eldeza.Pipeline.BimBlocks.IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency = {topInstancesOfProductDependency} ");
        arguments.Append($"System.Func<Eldeza.ModelsRepository.DataProvider.ProductInstanceId, uint?> prototypeCountFunc = {prototypeCountFunc} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _decorated.GetInstancesOfModels(models, evaluator, topInstancesOfProductDependency,
                prototypeCountFunc);
            // Stopped right after the inner call, so only that call's duration is reported.
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Follows the same logging pattern as GetInstancesOfModels under its own method name. The
    /// StringBuilder and Stopwatch are locals, so concurrent calls share only the logger and the
    /// decorated instance.
    /// </summary>
    public HashSet<ProductInstanceId> GetInstancesAffectedByModels(HashSet<ModelId> models,
        IDependenciesEvaluator evaluator,
        IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
        Func<ProductInstanceId, uint?> prototypeCountFunc)
    {
        var methodName = "Eldeza.Pipeline.BimBlocks.InstancesAffectedByModelsProvider.GetInstancesAffectedByModels";

        var arguments = new StringBuilder();
        arguments.Append($"System.Collections.Generic.HashSet<Eldeza.ModelsRepository.DataProvider.ModelId> models = {models} ");
        arguments.Append($"Eldeza.Pipeline.IDependenciesEvaluator evaluator = {evaluator} ");
        arguments.Append($"Eldeza.Pipeline.IDependency<Eldeza.Pipeline.BimBlocks.IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency = {topInstancesOfProductDependency} ");
        arguments.Append($"System.Func<Eldeza.ModelsRepository.DataProvider.ProductInstanceId, uint?> prototypeCountFunc = {prototypeCountFunc} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _decorated.GetInstancesAffectedByModels(models, evaluator, topInstancesOfProductDependency,
                prototypeCountFunc);
            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // throw; rethrows the caught exception with its stack trace intact once the Warning
            // has been written.
            throw;
        }
    }
}

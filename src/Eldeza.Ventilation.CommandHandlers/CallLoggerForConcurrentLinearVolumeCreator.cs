/*
 * Logs each call to a concurrent linear-volume creator that works between two product instances,
 * then forwards the call unchanged. CreateLinearVolume writes its five arguments at Debug level,
 * times the wrapped call, then logs the returned output with the elapsed milliseconds and returns
 * it. An exception is logged as a Warning and rethrown untouched.
 */
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using System.Text;
using Eldeza.RepositoryCommands.Base;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;

namespace Eldeza.Ventilation.CommandHandlers;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLinearVolumeCreator : IConcurrentLinearVolumeCreator
{
    private readonly IConcurrentLinearVolumeCreator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentLinearVolumeCreator(IConcurrentLinearVolumeCreator __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public IFallibleCommandOutput<EmptyOutput> CreateLinearVolume(ProductInstanceId firstInstanceWithConnectionPoint, ProductInstanceId secondInstanceWithConnectionPoint, RepositoryWriteAccess access, IProduct product, bool setUpEndConnectionPoint)
    {
        // The name logged is the wrapped implementation's method, so entries group under that type
        // rather than under this wrapper.
        const string __methodName = "Eldeza.Ventilation.CommandHandlers.ConcurrentLinearVolumeCreator.CreateLinearVolume";

        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId firstInstanceWithConnectionPoint = {firstInstanceWithConnectionPoint} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId secondInstanceWithConnectionPoint = {secondInstanceWithConnectionPoint} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess access = {access} ");
        stringBuilder.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");
        // The flag is written as True or False, so the log shows whether setting up the end
        // connection point was requested.
        stringBuilder.Append($"bool setUpEndConnectionPoint = {setUpEndConnectionPoint} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, stringBuilder.ToString());

        // Timing starts after the argument text is built and logged, so the reported milliseconds
        // exclude the cost of logging.
        var __sw = Stopwatch.StartNew();
        try
        {
            var __result = __item0.CreateLinearVolume(firstInstanceWithConnectionPoint, secondInstanceWithConnectionPoint, access, product, setUpEndConnectionPoint);

            __sw.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __ex)
        {
            // No elapsed time is logged on failure, and the bare throw keeps the original stack
            // trace.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
}

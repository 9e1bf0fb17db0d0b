/*
 * Logs each Rotate call on the wrapped rotation service. The four arguments are logged at Debug
 * before the call, and the elapsed whole milliseconds after it returns. Any exception is logged at
 * Warning and then rethrown. The service arrives already typed, so no cast is needed, and the call
 * is forwarded with its arguments unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.Rotating;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentRotateProductInstanceService : IConcurrentRotateProductInstanceService
{
    readonly IConcurrentRotateProductInstanceService __item0;
    readonly ILogger _logger;

    internal CallLoggerForConcurrentRotateProductInstanceService(IConcurrentRotateProductInstanceService __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public void Rotate(ProductInstanceId productInstanceId, Position3D origin, Angle angle, Vector3 axis)
    {
        var methodName = "Eldeza.Editor.Basic.Reactors.Rotating.ConcurrentRotateProductInstanceService.Rotate";
        // Each argument is appended as its type-qualified name, an equals sign and its ToString
        // value, followed by a space.
        var __stringBuilder = new StringBuilder();
        __stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ");
        __stringBuilder.Append($"Prisarix.Common.ValueObjects.Common.Position3D origin = {origin} ");
        __stringBuilder.Append($"Prisarix.Common.ValueObjects.Common.Angle angle = {angle} ");
        __stringBuilder.Append($"Prisarix.Common.ValueObjects.Common.Vector3 axis = {axis} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, __stringBuilder.ToString());

        try
        {
            var startedAt = Stopwatch.StartNew();
            __item0.Rotate(productInstanceId, origin, angle, axis);
            startedAt.Stop();
            // Rotate returns nothing, so the success entry carries only the timing, not a result.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, startedAt.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // The exception is rethrown unchanged after logging, so callers still see it.
            throw;
        }
    }
}

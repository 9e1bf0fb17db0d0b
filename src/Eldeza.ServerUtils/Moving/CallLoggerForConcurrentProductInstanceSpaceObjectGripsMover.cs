/*
 * Logs each GripMoved call on an IConcurrentProductInstanceSpaceObjectGripsMover and passes it,
 * with all five arguments in the same order, to the wrapped instance. Before the call a debug
 * entry lists the arguments. Afterwards either a debug entry gives the inner call's duration in
 * milliseconds, or a warning records the thrown exception, which then propagates unchanged.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using static Guard.ThrowIf;

namespace Eldeza.ServerUtils.Moving;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductInstanceSpaceObjectGripsMover : IConcurrentProductInstanceSpaceObjectGripsMover
{
    private readonly IConcurrentProductInstanceSpaceObjectGripsMover __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentProductInstanceSpaceObjectGripsMover(IConcurrentProductInstanceSpaceObjectGripsMover __value, ILogger logger)
    {
        Argument.IsNull<IConcurrentProductInstanceSpaceObjectGripsMover>(__value, nameof(__value));
        Argument.IsNull<ILogger>(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public void GripMoved(RepositoryWriteAccess repositoryAccess, ProductInstanceId instanceId, ViewId viewId, ConstantList<InstanceGrip> grips, TransformationMatrix transform)
    {
        const string prefix = "Eldeza.ServerUtils.Moving.ConcurrentProductInstanceSpaceObjectGripsMover.GripMoved";
        var argumentStrings = new StringBuilder();
        argumentStrings.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess repositoryAccess = {repositoryAccess} ");
        argumentStrings.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId instanceId = {instanceId} ");
        argumentStrings.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        // The grips list is interpolated as a whole, so the entry shows whatever the list's own
        // ToString yields rather than each grip listed by this code.
        argumentStrings.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.BasicData.InstanceGrip> grips = {grips} ");
        argumentStrings.Append($"Prisarix.Common.ValueObjects.Common.TransformationMatrix transform = {transform} ");
        _logger.Debug("{MethodName} is called {Arguments}", prefix, argumentStrings.ToString());
        // Timing starts after the argument text has been built and logged, so formatting cost is
        // not counted in the reported milliseconds.
        var stopwatch = Stopwatch.StartNew();
        try 
        { 
            __item0.GripMoved(repositoryAccess, instanceId, viewId, grips, transform);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", prefix, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", prefix, ex);
            // throw; rethrows the caught exception itself, so the caller sees the inner failure
            // with its original stack trace.
            throw;
        }
    }
}

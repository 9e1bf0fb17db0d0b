using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Cloning;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.CloningPostprocessing;

[DebuggerStepThrough()]
[Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentWayToModifyClonedTransformationProvider : Eldeza.ServerUtils.CloningPostprocessing.IConcurrentWayToModifyClonedTransformationProvider
{
    private readonly Eldeza.ServerUtils.CloningPostprocessing.IConcurrentWayToModifyClonedTransformationProvider __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    internal CallLoggerForConcurrentWayToModifyClonedTransformationProvider(Eldeza.ServerUtils.CloningPostprocessing.IConcurrentWayToModifyClonedTransformationProvider __value, Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this._logger = logger;
        this.__item0 = __value;
    }
    public WayToModifyClonedProperty Provide(IReadOnlyPropertyInstance property, ICloneMap cloneMap)
    {
        var methodName = "Eldeza.ServerUtils.CloningPostprocessing.ConcurrentWayToModifyClonedTransformationProvider.Provide";
        var argumentsAsString = new StringBuilder();
        argumentsAsString.Append($"Eldeza.ModelsRepository.ObjectsProperties.IReadOnlyPropertyInstance property = {property} ");
        argumentsAsString.Append($"Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap = {cloneMap} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsAsString.ToString());
        var sw = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.Provide(property, cloneMap);
            sw.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
            return returnValue;
        }
        catch (System.Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}


#nullable disable

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Eldeza.ServerUtils.Cloning;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.CloningPostprocessing;

[DebuggerStepThrough()]
[Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentClonedObjectsPostProcessor : Eldeza.ServerUtils.CloningPostprocessing.IConcurrentClonedObjectsPostProcessor
{
    private readonly Eldeza.ServerUtils.CloningPostprocessing.IConcurrentClonedObjectsPostProcessor __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    internal CallLoggerForConcurrentClonedObjectsPostProcessor(Eldeza.ServerUtils.CloningPostprocessing.IConcurrentClonedObjectsPostProcessor __value, Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this._logger = logger;
        this.__item0 = __value;
    }
    public void PostProcess(CloningMultipleObjectsData cloningData, ICloneMap cloneMap, ICloningRepositoryAccess connection)
    {
        var methodName = "Eldeza.ServerUtils.CloningPostprocessing.ConcurrentClonedObjectsPostProcessor.PostProcess";
        var argumentsAsString = new StringBuilder();
        argumentsAsString.Append($"Eldeza.ServerUtils.Cloning.CloningMultipleObjectsData cloningData = {cloningData} ");
        argumentsAsString.Append($"Eldeza.ModelsRepository.Cloning.ICloneMap cloneMap = {cloneMap} ");
        argumentsAsString.Append($"Eldeza.ModelsRepository.Connection.ICloningRepositoryAccess connection = {connection} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsAsString.ToString());
        var sw = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.PostProcess(cloningData, cloneMap, connection);
            sw.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
        }
        catch (System.Exception ex)
        {
            this._logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}


#nullable disable

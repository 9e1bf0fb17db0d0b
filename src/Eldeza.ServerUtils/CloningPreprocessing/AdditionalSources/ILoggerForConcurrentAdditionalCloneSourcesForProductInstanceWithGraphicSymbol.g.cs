using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

[DebuggerStepThrough()]
[Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentAdditionalCloneSourcesForProductInstanceWithGraphicSymbolProvider : Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.IConcurrentAdditionalCloneSourcesForProductInstanceWithLinkedViewFamiliesProvider
{
    private readonly Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.IConcurrentAdditionalCloneSourcesForProductInstanceWithLinkedViewFamiliesProvider __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    internal CallLoggerForConcurrentAdditionalCloneSourcesForProductInstanceWithGraphicSymbolProvider(Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.IConcurrentAdditionalCloneSourcesForProductInstanceWithLinkedViewFamiliesProvider __value, Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this._logger = logger;
        this.__item0 = __value;
    }
    public System.Collections.Generic.IEnumerable<AdditionalCloneSource> Provide(Eldeza.ModelsRepository.Views.IReadOnlyProductView sourceView, Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance)
    {
        var methodName = "Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources.ConcurrentAdditionalCloneSourcesForProductInstanceWithGraphicSymbolProvider.Provide";
        var argumentsAsString = new StringBuilder();
        argumentsAsString.Append($"Eldeza.ModelsRepository.Views.IReadOnlyProductView sourceView = {sourceView} ");
        argumentsAsString.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
        this._logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsAsString.ToString());
        var sw = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.Provide(sourceView, productInstance);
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

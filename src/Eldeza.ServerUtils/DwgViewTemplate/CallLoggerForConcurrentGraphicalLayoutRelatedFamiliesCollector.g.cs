#nullable enable
using System;
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.DwgViewTemplate
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentGraphicalLayoutRelatedFamiliesCollector : IConcurrentGraphicalLayoutRelatedFamiliesCollector
    {
        private readonly global::Eldeza.ServerUtils.DwgViewTemplate.IConcurrentGraphicalLayoutRelatedFamiliesCollector __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConcurrentGraphicalLayoutRelatedFamiliesCollector(global::Eldeza.ServerUtils.DwgViewTemplate.IConcurrentGraphicalLayoutRelatedFamiliesCollector __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public System.Collections.Generic.List<global::Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily> Collect(global::Eldeza.ModelsRepository.Products.IReadOnlyProductInstance graphicalLayout, global::Eldeza.ModelsRepository.Products.IReadOnlyProduct viewTemplateProduct)
        {
            const string Qualifier = "Eldeza.ServerUtils.DwgViewTemplate.ConcurrentGraphicalLayoutRelatedFamiliesCollector.Collect";

            var argumentData = new System.Text.StringBuilder();
            argumentData.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance graphicalLayout = {graphicalLayout} ");
            argumentData.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct viewTemplateProduct = {viewTemplateProduct} ");
            _logger.Debug("{MethodName} is called {Arguments}", Qualifier, argumentData.ToString());
            
            var watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item0.Collect(graphicalLayout, viewTemplateProduct);
               
                watch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", Qualifier, result, watch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", Qualifier, exception);
                throw;
            }
        }
    }
}

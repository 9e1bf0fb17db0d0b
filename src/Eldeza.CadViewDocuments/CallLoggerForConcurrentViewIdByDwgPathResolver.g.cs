using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentViewIdByDwgPathResolver :
      global::Eldeza.CadViewDocuments.IConcurrentViewIdByDwgPathResolver
    {
        private readonly global::Eldeza.CadViewDocuments.IConcurrentViewIdByDwgPathResolver __item0;
        
        private readonly ILogger _logger;
        
        internal CallLoggerForConcurrentViewIdByDwgPathResolver(global::Eldeza.CadViewDocuments.IConcurrentViewIdByDwgPathResolver __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            
            _logger = logger;
            __item0 = __value;
        }
        
        public bool TryResolve(string fileName, out global::Eldeza.ModelsRepository.DataProvider.ViewId viewId, [MaybeNullWhen(false)] out global::Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData dwgViewData)
        {
            const string methodName = "Eldeza.CadViewDocuments.ConcurrentViewIdByDwgPathResolver.TryResolve";
            var arguments = new StringBuilder();
            
            arguments.Append($"string fileName = {fileName} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            
            try
            {
                var result = __item0.TryResolve(fileName, out viewId, out dwgViewData);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}

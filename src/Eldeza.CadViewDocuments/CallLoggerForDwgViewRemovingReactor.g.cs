using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using System.Text;
using Eldeza.CadViewDocuments.Synchronization;
using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Geometry;

namespace Eldeza.CadViewDocuments
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForDwgViewRemovingReactor :
      global::Eldeza.CadViewDocuments.IViewRemovingReactor
    {
        private readonly global::Eldeza.CadViewDocuments.IViewRemovingReactor __item0;
        
        private readonly ILogger _logger;
        
        internal CallLoggerForDwgViewRemovingReactor(global::Eldeza.CadViewDocuments.IViewRemovingReactor __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            
            _logger = logger;
            __item0 = __value;
        }
        
        public void DocumentsRemoving(IReadOnlyCollection<global::Eldeza.ModelsRepository.DataProvider.ViewId> viewIds)
        {
            const string methodName = "Eldeza.CadViewDocuments.DwgViewRemovingReactor.DocumentsRemoving";
            var arguments = new StringBuilder();
            
            arguments.Append($"System.Collections.Generic.IReadOnlyCollection<Eldeza.ModelsRepository.DataProvider.ViewId> viewIds = {viewIds} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            
            try
            {
                __item0.DocumentsRemoving(viewIds);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}

using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.CadInterop;

namespace Eldeza.CadViewDocuments
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForDwgViewDocument :
      System.IDisposable,
      global::Eldeza.CadViewDocuments.IDwgViewDocument
    {
        private readonly System.IDisposable __item0;
        private readonly global::Eldeza.CadViewDocuments.IDwgViewDocument __item1;
        
        private readonly ILogger _logger;
        
        internal CallLoggerForDwgViewDocument(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            
            _logger = logger;
            __item0 = (System.IDisposable)__value;
            __item1 = (global::Eldeza.CadViewDocuments.IDwgViewDocument)__value;
        }
        
        public void Dispose()
        {
            const string methodName = "Eldeza.CadViewDocuments.DwgViewDocument.Dispose";
            var arguments = new StringBuilder();
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            
            try
            {
                __item0.Dispose();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        public void FullRefresh(global::Eldeza.CadPlatform.CadEnvironment cadEnvironment, FullRefreshDrawingData? fullRefreshDrawingData)
        {
            const string methodName = "Eldeza.CadViewDocuments.DwgViewDocument.FullRefresh";
            var arguments = new StringBuilder();
            
            arguments.Append($"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            arguments.Append($"Eldeza.CadViewDocuments.FullRefreshDrawingData? fullRefreshDrawingData = {fullRefreshDrawingData} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            
            try
            {
                __item1.FullRefresh(cadEnvironment, fullRefreshDrawingData);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        public void UpdateEntities()
        {
            const string methodName = "Eldeza.CadViewDocuments.DwgViewDocument.UpdateEntities";
            var arguments = new StringBuilder();
            
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            
            try
            {
                __item1.UpdateEntities();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        public CadDatabaseId DwgDatabaseId
        {
            get
            {
                const string methodName = "Eldeza.CadViewDocuments.DwgViewDocument.get_DwgDatabaseId";
                var arguments = new StringBuilder();
                
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                
                try
                {
                    var result = __item1.DwgDatabaseId;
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
        
        public global::Eldeza.CadViewEntities.GraphicDetailLevels.ISceneGraphicsController SceneGraphicsController
        {
            get
            {
                const string methodName = "Eldeza.CadViewDocuments.DwgViewDocument.get_SceneGraphicsController";
                var arguments = new StringBuilder();
                
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                
                try
                {
                    var result = __item1.SceneGraphicsController;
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
        
        public global::Eldeza.CadViewEntities.SceneUpdating.IConcurrentSceneUpdateController SceneUpdateController
        {
            get
            {
                const string methodName = "Eldeza.CadViewDocuments.DwgViewDocument.get_SceneUpdateController";
                var arguments = new StringBuilder();
                
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                
                try
                {
                    var result = __item1.SceneUpdateController;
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
        
        public ViewId ViewId
        {
            get
            {
                const string methodName = "Eldeza.CadViewDocuments.DwgViewDocument.get_ViewId";
                var arguments = new StringBuilder();
                
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                
                try
                {
                    var result = __item1.ViewId;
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
        
        public global::Eldeza.CadViewEntities.AssociativityObjectTransformation.IAssociativityCadObjectService AssociativityCadObjectService
        {
            get
            {
                const string methodName = "Eldeza.CadViewDocuments.DwgViewDocument.get_AssociativityCadObjectService";
                var arguments = new StringBuilder();
                
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                
                try
                {
                    var result = __item1.AssociativityCadObjectService;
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
        
        public global::Eldeza.CadViewEntities.IConcurrentDwgViewDocumentObjectIdMap DwgViewDocumentObjectIdMap
        {
            get
            {
                const string methodName = "Eldeza.CadViewDocuments.DwgViewDocument.get_DwgViewDocumentObjectIdMap";
                var arguments = new StringBuilder();
                
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                
                try
                {
                    var result = __item1.DwgViewDocumentObjectIdMap;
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
}

using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Leaders
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForSlopeLeaderViewRepresentationCreator : global::Eldeza.CadViewDocuments.IViewRepresentationCreator
    {
        internal CallLoggerForSlopeLeaderViewRepresentationCreator(global::Eldeza.CadViewDocuments.IViewRepresentationCreator __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value);
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }

        public global::Eldeza.CadViewEntities.IViewRepresentation CreateViewRepresentation(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData, global::Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory, global::Eldeza.CadViewDocuments.RepresentationCreationContext creationContext)
        {
            var sourceCodeReference = @"Eldeza.CadViewDocuments.Leaders.SlopeLeaderViewRepresentationCreator.CreateViewRepresentation";
            var methodArgumentsStringBuilder = new StringBuilder();
            methodArgumentsStringBuilder.Append($@"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
            methodArgumentsStringBuilder.Append($@"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
            methodArgumentsStringBuilder.Append($@"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
            methodArgumentsStringBuilder.Append($@"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
            methodArgumentsStringBuilder.Append($@"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", sourceCodeReference, methodArgumentsStringBuilder.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);
                stopWatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sourceCodeReference, returnValue, stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", sourceCodeReference, exception);
                throw;
            }
        }

        public Type DocumentType
        {
            get
            {
                var sourceCodeReference = @"Eldeza.CadViewDocuments.Leaders.SlopeLeaderViewRepresentationCreator.get_DocumentType";
                var methodArgumentsStringBuilder = new StringBuilder();
                _logger.Debug(@"{MethodName} is called {Arguments}", sourceCodeReference, methodArgumentsStringBuilder.ToString());
                var stopWatch = Stopwatch.StartNew();
                try
                {
                    var returnValue = __item0.DocumentType;
                    stopWatch.Stop();
                    _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sourceCodeReference, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning(@"{MethodName} throws {@Exception}", sourceCodeReference, exception);
                    throw;
                }
            }
        }

        public Type DataType
        {
            get
            {
                var sourceCodeReference = @"Eldeza.CadViewDocuments.Leaders.SlopeLeaderViewRepresentationCreator.get_DataType";
                var methodArgumentsStringBuilder = new StringBuilder();
                _logger.Debug(@"{MethodName} is called {Arguments}", sourceCodeReference, methodArgumentsStringBuilder.ToString());
                var stopWatch = Stopwatch.StartNew();
                try
                {
                    var returnValue = __item0.DataType;
                    stopWatch.Stop();
                    _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", sourceCodeReference, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning(@"{MethodName} throws {@Exception}", sourceCodeReference, exception);
                    throw;
                }
            }
        }

        private readonly global::Eldeza.CadViewDocuments.IViewRepresentationCreator __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    }
}

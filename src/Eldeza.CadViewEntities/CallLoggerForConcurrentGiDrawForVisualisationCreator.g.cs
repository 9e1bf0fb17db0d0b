#nullable enable
using System;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewEntities
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    public sealed partial class CallLoggerForConcurrentGiDrawForVisualisationCreator : global::Eldeza.CadViewEntities.IConcurrentGiDrawForVisualisationCreator
    {
        readonly global::Eldeza.CadViewEntities.IConcurrentGiDrawForVisualisationCreator __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        internal  CallLoggerForConcurrentGiDrawForVisualisationCreator(global::Eldeza.CadViewEntities.IConcurrentGiDrawForVisualisationCreator __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;

            this.__item0 = (__value);
        }

        public global::Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw CreateWorldDrawWithoutProjection(global::Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw, global::Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider databaseProvider, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> dwgViewDataEntry)
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.ConcurrentGiDrawForVisualisationCreator.CreateWorldDrawWithoutProjection";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            @__interceptorArgumentBuilder__.Append($"Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw = {giWorldDraw} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider databaseProvider = {databaseProvider} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> dwgViewDataEntry = {dwgViewDataEntry} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                var @__interceptorReturnValue__ = __item0.CreateWorldDrawWithoutProjection(giWorldDraw, databaseProvider, dwgViewDataEntry);
                @__interceptorStopwatch__.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__interceptorMethodName__, @__interceptorReturnValue__, @__interceptorStopwatch__.ElapsedMilliseconds);
                return @__interceptorReturnValue__;
            }
            catch (global::System.Exception @__interceptorException__)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", @__interceptorMethodName__, @__interceptorException__);
                throw;
            }
        }

        public global::Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw CreateViewportDrawWithoutProjection(global::Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw, global::Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider databaseProvider, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> dwgViewDataEntry)
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.ConcurrentGiDrawForVisualisationCreator.CreateViewportDrawWithoutProjection";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            @__interceptorArgumentBuilder__.Append($"Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw = {giViewportDraw} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider databaseProvider = {databaseProvider} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> dwgViewDataEntry = {dwgViewDataEntry} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                var @__interceptorReturnValue__ = __item0.CreateViewportDrawWithoutProjection(giViewportDraw, databaseProvider, dwgViewDataEntry);
                @__interceptorStopwatch__.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__interceptorMethodName__, @__interceptorReturnValue__, @__interceptorStopwatch__.ElapsedMilliseconds);
                return @__interceptorReturnValue__;
            }
            catch (global::System.Exception @__interceptorException__)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", @__interceptorMethodName__, @__interceptorException__);
                throw;
            }
        }

        public global::Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw CreateWorldDraw(global::Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw, global::Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider databaseProvider, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> dwgViewDataEntry, global::Eldeza.MeshDecimation.PrecisionRange precisionRange, global::Eldeza.CadViewEntities.EntityDrawKind entityDrawKind, global::System.Func<global::Eldeza.CadViewEntities.EntityDrawKind, global::Eldeza.CadViewEntities.ProjectionStorageData>? projectionStorageDataProvider)
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.ConcurrentGiDrawForVisualisationCreator.CreateWorldDraw";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            @__interceptorArgumentBuilder__.Append($"Prisarix.CadInterop.Objects.Primitives.IGiWorldDraw giWorldDraw = {giWorldDraw} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider databaseProvider = {databaseProvider} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> dwgViewDataEntry = {dwgViewDataEntry} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.MeshDecimation.PrecisionRange precisionRange = {precisionRange} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.CadViewEntities.EntityDrawKind entityDrawKind = {entityDrawKind} ");
            @__interceptorArgumentBuilder__.Append($"System.Func<Eldeza.CadViewEntities.EntityDrawKind, Eldeza.CadViewEntities.ProjectionStorageData>? projectionStorageDataProvider = {projectionStorageDataProvider} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                var @__interceptorReturnValue__ = __item0.CreateWorldDraw(giWorldDraw, databaseProvider, dwgViewDataEntry, precisionRange, entityDrawKind, projectionStorageDataProvider);
                @__interceptorStopwatch__.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__interceptorMethodName__, @__interceptorReturnValue__, @__interceptorStopwatch__.ElapsedMilliseconds);
                return @__interceptorReturnValue__;
            }
            catch (global::System.Exception @__interceptorException__)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", @__interceptorMethodName__, @__interceptorException__);
                throw;
            }
        }

        public global::Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw CreateViewportDraw(global::Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw, global::Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider databaseProvider, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> dwgViewDataEntry, global::Eldeza.MeshDecimation.PrecisionRange precisionRange, global::Eldeza.CadViewEntities.EntityDrawKind entityDrawKind, global::System.Func<global::Eldeza.CadViewEntities.EntityDrawKind, global::Eldeza.CadViewEntities.ProjectionStorageData>? projectionStorageDataProvider)
        {
            var @__interceptorMethodName__ = "Eldeza.CadViewEntities.ConcurrentGiDrawForVisualisationCreator.CreateViewportDraw";
            var @__interceptorArgumentBuilder__ = new global::System.Text.StringBuilder();
            @__interceptorArgumentBuilder__.Append($"Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw giViewportDraw = {giViewportDraw} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.CadPlatform.CadObjectInheritors.IEntityDatabaseProvider databaseProvider = {databaseProvider} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> dwgViewDataEntry = {dwgViewDataEntry} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.MeshDecimation.PrecisionRange precisionRange = {precisionRange} ");
            @__interceptorArgumentBuilder__.Append($"Eldeza.CadViewEntities.EntityDrawKind entityDrawKind = {entityDrawKind} ");
            @__interceptorArgumentBuilder__.Append($"System.Func<Eldeza.CadViewEntities.EntityDrawKind, Eldeza.CadViewEntities.ProjectionStorageData>? projectionStorageDataProvider = {projectionStorageDataProvider} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", @__interceptorMethodName__, @__interceptorArgumentBuilder__.ToString());
    
            var @__interceptorStopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
           try
            {
                var @__interceptorReturnValue__ = __item0.CreateViewportDraw(giViewportDraw, databaseProvider, dwgViewDataEntry, precisionRange, entityDrawKind, projectionStorageDataProvider);
                @__interceptorStopwatch__.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", @__interceptorMethodName__, @__interceptorReturnValue__, @__interceptorStopwatch__.ElapsedMilliseconds);
                return @__interceptorReturnValue__;
            }
            catch (global::System.Exception @__interceptorException__)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", @__interceptorMethodName__, @__interceptorException__);
                throw;
            }
        }

    }
}
#nullable restore

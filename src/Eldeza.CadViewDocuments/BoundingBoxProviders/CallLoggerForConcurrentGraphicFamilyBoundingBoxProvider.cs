/*
 * Wraps a concurrent graphic family bounding box provider so that every TryGetBoundingBox call is
 * logged. A Debug line with the arguments is written before the call, and a Debug line with the
 * result and elapsed milliseconds after it. A Warning is written before any exception is rethrown.
 * The wrapped provider does the work, and the result and the out box pass through unchanged. Both
 * constructor arguments must be non-null.
 */
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentGraphicFamilyBoundingBoxProvider : Eldeza.CadViewDocuments.BoundingBoxProviders.IConcurrentGraphicFamilyBoundingBoxProvider
{
    private readonly Prisarix.Common.Logging.ILogger _logger;


    internal CallLoggerForConcurrentGraphicFamilyBoundingBoxProvider(Eldeza.CadViewDocuments.BoundingBoxProviders.IConcurrentGraphicFamilyBoundingBoxProvider __value, 
         Prisarix.Common.Logging.ILogger logger
)
    {
        Guard.ThrowIf.Argument.IsNull(__value , nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger , nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    #region Eldeza.CadViewDocuments.BoundingBoxProviders.IConcurrentGraphicFamilyBoundingBoxProvider.TryGetBoundingBox(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableFamilyData<Eldeza.ModelsRepository.BasicData.IGraphic> >,Eldeza.CadViewEntities.GraphicController,Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>,out Prisarix.Common.ValueObjects.Common.BoundingBox3D)
    public bool TryGetBoundingBox(
               Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableFamilyData<Eldeza.ModelsRepository.BasicData.IGraphic>> drawableFamilyEntry , 
               Eldeza.CadViewEntities.GraphicController graphicController , 
               Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> viewDataEntry , 
               out Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox )
    {
        // The logged name is that of the wrapped class's method, so log lines read as calls on the
        // provider itself, not on this wrapper.
        const string __methodName = "Eldeza.CadViewDocuments.BoundingBoxProviders.ConcurrentGraphicFamilyBoundingBoxProvider.TryGetBoundingBox";
        var __argumentsStringBuilder = new System.Text.StringBuilder();
        __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableFamilyData<Eldeza.ModelsRepository.BasicData.IGraphic>> drawableFamilyEntry = {drawableFamilyEntry} ");
        // The controller's value is never formatted; fixed text is written in its place. The two
        // entries go through string interpolation, so a null entry shows as nothing after the
        // equals sign.
        __argumentsStringBuilder.Append($"Eldeza.CadViewEntities.GraphicController graphicController = RefLike type without ToString() method ");
        __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> viewDataEntry = {viewDataEntry} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
        // Timing starts after the entry log, so the cost of building the argument text is not in
        // the reported time.
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.TryGetBoundingBox(drawableFamilyEntry, graphicController, viewDataEntry, out boundingBox);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (System.Exception __exception)
        {
           // On failure no elapsed time is logged. The bare throw keeps the original stack trace,
           // and the caller gets no box.
           _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
   }

    #endregion

    private readonly Eldeza.CadViewDocuments.BoundingBoxProviders.IConcurrentGraphicFamilyBoundingBoxProvider __item0;
}

/*
 * Adds call logging around the provider that the log strings name as the static graphic one,
 * forwarding TryGetBoundingBox and the DrawableFamilyDataType getter to it. Before each forwarded
 * call, a Debug line records the method name and arguments. After it, a second Debug line records
 * the result and the time taken in milliseconds, measured with a stopwatch. An exception is
 * written as a Warning and rethrown unchanged. Nothing is cached or changed, so callers see
 * exactly what the wrapped provider returns.
 */
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForStaticGraphicBoundingBoxProvider : Eldeza.CadViewDocuments.BoundingBoxProviders.ISpecificGraphicFamilyBoundingBoxProvider
{
    private readonly Prisarix.Common.Logging.ILogger _logger;


    /// <summary>
    /// Takes the provider to wrap and the logger. Null for either throws, so a built wrapper always
    /// has both.
    /// </summary>
    internal CallLoggerForStaticGraphicBoundingBoxProvider(Eldeza.CadViewDocuments.BoundingBoxProviders.ISpecificGraphicFamilyBoundingBoxProvider __value, 
         Prisarix.Common.Logging.ILogger logger
)
    {
        Guard.ThrowIf.Argument.IsNull(__value , nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger , nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    #region Eldeza.CadViewDocuments.BoundingBoxProviders.ISpecificGraphicFamilyBoundingBoxProvider.TryGetBoundingBox(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableFamilyData<Eldeza.ModelsRepository.BasicData.IGraphic> >,Eldeza.CadViewEntities.GraphicController,Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData>,out Prisarix.Common.ValueObjects.Common.BoundingBox3D)
    public bool TryGetBoundingBox(
               Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableFamilyData<Eldeza.ModelsRepository.BasicData.IGraphic>> drawableFamilyEntry , 
               Eldeza.CadViewEntities.GraphicController graphicController , 
               Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> viewDataEntry , 
               out Prisarix.Common.ValueObjects.Common.BoundingBox3D boundingBox )
    {
        // Log lines carry the wrapped static provider's method name rather than this wrapper's.
        const string __methodName = "Eldeza.CadViewDocuments.BoundingBoxProviders.StaticGraphicBoundingBoxProvider.TryGetBoundingBox";
        var __argumentsStringBuilder = new System.Text.StringBuilder();
        __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableFamilyData<Eldeza.ModelsRepository.BasicData.IGraphic>> drawableFamilyEntry = {drawableFamilyEntry} ");
        __argumentsStringBuilder.Append($"Eldeza.CadViewEntities.GraphicController graphicController = RefLike type without ToString() method ");
        __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> viewDataEntry = {viewDataEntry} ");
        // The argument text is passed as one string value, with the controller present only as
        // fixed text and the entries in their string form.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
        // The stopwatch measures only the forwarded call, from here until it returns.
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.TryGetBoundingBox(drawableFamilyEntry, graphicController, viewDataEntry, out boundingBox);
            stopwatch.Stop();
            // Both the bool and the time go to the log; the out box itself is not logged.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (System.Exception __exception)
        {
           _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            // The bare throw rethrows the same exception with its stack trace intact.
            throw;
        }
   }

    #endregion

    #region Eldeza.CadViewDocuments.BoundingBoxProviders.ISpecificGraphicFamilyBoundingBoxProvider.DrawableFamilyDataType{ get; }
    public System.Type DrawableFamilyDataType
    {
        get
        {
    const string __methodName = "Eldeza.CadViewDocuments.BoundingBoxProviders.StaticGraphicBoundingBoxProvider.get_DrawableFamilyDataType";
    var __argumentsStringBuilder = new System.Text.StringBuilder();
    // A getter has no arguments, so an empty string is logged for them.
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
    var stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
        var __returnValue = __item0.DrawableFamilyDataType;
        stopwatch.Stop();
        // The Type returned is logged as is. For a provider built on the shared base class, it is
        // that class's family data type argument.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
        return __returnValue;
    }
    catch (System.Exception __exception)
    {
       _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
        throw;
    }
}
    }
    #endregion

    private readonly Eldeza.CadViewDocuments.BoundingBoxProviders.ISpecificGraphicFamilyBoundingBoxProvider __item0;
}

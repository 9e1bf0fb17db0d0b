/*
 * Logs each call made on a provider that boxes one graphic family data type, named by its log
 * strings as the parametric one. Both TryGetBoundingBox and the DrawableFamilyDataType getter are
 * forwarded to the wrapped provider. Each call writes a Debug line with its arguments, times the
 * inner call, and writes a Debug line with the returned value and milliseconds. On an exception it
 * writes a Warning and rethrows. The wrapper adds no logic of its own, so results, out values and
 * exceptions are the wrapped provider's.
 */
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForParametricGraphicBoundingBoxProvider : Eldeza.CadViewDocuments.BoundingBoxProviders.ISpecificGraphicFamilyBoundingBoxProvider
{
    private readonly Prisarix.Common.Logging.ILogger _logger;


    /// <summary>
    /// The wrapped provider and the logger are both required; either being null throws before any
    /// field is set.
    /// </summary>
    internal CallLoggerForParametricGraphicBoundingBoxProvider(Eldeza.CadViewDocuments.BoundingBoxProviders.ISpecificGraphicFamilyBoundingBoxProvider __value, 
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
        // The logged method name is the wrapped provider's, not this class's.
        const string __methodName = "Eldeza.CadViewDocuments.BoundingBoxProviders.ParametricGraphicBoundingBoxProvider.TryGetBoundingBox";
        var __argumentsStringBuilder = new System.Text.StringBuilder();
        __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableFamilyData<Eldeza.ModelsRepository.BasicData.IGraphic>> drawableFamilyEntry = {drawableFamilyEntry} ");
        // Only fixed text is logged for the controller. The entries are written through their
        // string form, with null shown as an empty value.
        __argumentsStringBuilder.Append($"Eldeza.CadViewEntities.GraphicController graphicController = RefLike type without ToString() method ");
        __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> viewDataEntry = {viewDataEntry} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The out box is filled by the wrapped provider alone. If it throws, control leaves
            // through the catch and the box is never handed back.
            var __returnValue = __item0.TryGetBoundingBox(drawableFamilyEntry, graphicController, viewDataEntry, out boundingBox);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (System.Exception __exception)
        {
           _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
   }

    #endregion

    #region Eldeza.CadViewDocuments.BoundingBoxProviders.ISpecificGraphicFamilyBoundingBoxProvider.DrawableFamilyDataType{ get; }
    public System.Type DrawableFamilyDataType
    {
        get
        {
    const string __methodName = "Eldeza.CadViewDocuments.BoundingBoxProviders.ParametricGraphicBoundingBoxProvider.get_DrawableFamilyDataType";
    // The getter takes no arguments, so the builder stays empty and the entry line shows an empty
    // argument list.
    var __argumentsStringBuilder = new System.Text.StringBuilder();
    _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
    var stopwatch = System.Diagnostics.Stopwatch.StartNew();
    try
    {
        // Because the value is forwarded unchanged, a dictionary keyed by this property files the
        // wrapper under the same type as the provider it wraps.
        var __returnValue = __item0.DrawableFamilyDataType;
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
        return __returnValue;
    }
    catch (System.Exception __exception)
    {
       // A getter failure is logged as a Warning and rethrown, just like a failed box request.
       _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
        throw;
    }
}
    }
    #endregion

    private readonly Eldeza.CadViewDocuments.BoundingBoxProviders.ISpecificGraphicFamilyBoundingBoxProvider __item0;
}

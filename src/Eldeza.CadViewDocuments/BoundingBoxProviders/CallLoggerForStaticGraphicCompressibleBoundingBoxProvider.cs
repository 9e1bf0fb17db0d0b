/*
 * Wraps another bounding-box provider and passes each call straight through to it, with logging
 * around the call. For every call it logs the method name and arguments at debug level and times
 * only the inner call with a stopwatch. It then logs the result and the elapsed milliseconds. If
 * the inner call throws, it logs the exception as a warning and rethrows it unchanged. Both
 * members share the wrapped provider and logger, which are fixed at construction.
 */
using Eldeza.CadViewEntities;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadViewDocuments.BoundingBoxProviders;

/// <summary>
/// Makes the debugger step over these pass-through members instead of into them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForStaticGraphicCompressibleBoundingBoxProvider : ISpecificGraphicFamilyBoundingBoxProvider
{
    /// <summary>
    /// The provider every call is forwarded to; its return values and out values are passed back as
    /// is.
    /// </summary>
    private readonly ISpecificGraphicFamilyBoundingBoxProvider __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments go through the guard helper before either field is assigned.
    /// </summary>
    internal CallLoggerForStaticGraphicCompressibleBoundingBoxProvider(
        ISpecificGraphicFamilyBoundingBoxProvider __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public bool TryGetBoundingBox(
        IDataCacheEntry<IDrawableFamilyData<IGraphic>> drawableFamilyEntry,
        GraphicController graphicController,
        IDataCacheEntry<ISpaceDwgViewData> viewDataEntry,
        out BoundingBox3D boundingBox)
    {
        // Fixed text used as the method name in every log entry of this call; it does not depend
        // on the wrapped instance's runtime type.
        string qualifiedMethodName = "Eldeza.CadViewDocuments.BoundingBoxProviders.StaticGraphicCompressibleBoundingBoxProvider.TryGetBoundingBox";
        StringBuilder __arguments = new StringBuilder();
        __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableFamilyData<Eldeza.ModelsRepository.BasicData.IGraphic>> drawableFamilyEntry = {drawableFamilyEntry} ");
        // The controller is written as fixed text, so its state never appears in the log.
        __arguments.Append("Eldeza.CadViewEntities.GraphicController graphicController = RefLike type without ToString() method ");
        __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewData> viewDataEntry = {viewDataEntry} ");
        _logger.Debug(
            "{MethodName} is called {Arguments}",
            qualifiedMethodName,
            __arguments.ToString()
        );
        // Started after the entry log and stopped right after the inner call, so the reported
        // milliseconds cover only the wrapped provider's work.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool __internal_result = __item0.TryGetBoundingBox(
                drawableFamilyEntry,
                graphicController,
                viewDataEntry,
                out boundingBox
            );

            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                qualifiedMethodName,
                __internal_result,
                stopwatch.ElapsedMilliseconds
            );
            return __internal_result;
        }
        catch (Exception __internal_exception)
        {
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                qualifiedMethodName,
                __internal_exception
            );
            // Rethrows the original exception with its stack trace; no elapsed time is logged on
            // this path.
            throw;
        }
    }

    public Type DrawableFamilyDataType
    {
        get
        {
            string qualifiedMethodName = "Eldeza.CadViewDocuments.BoundingBoxProviders.StaticGraphicCompressibleBoundingBoxProvider.get_DrawableFamilyDataType";
            StringBuilder __arguments = new StringBuilder();
            // The property has no arguments, so the entry log carries an empty string.
            _logger.Debug(
                "{MethodName} is called {Arguments}",
                qualifiedMethodName,
                __arguments.ToString()
            );
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                Type __internal_result = __item0.DrawableFamilyDataType;
                stopwatch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    qualifiedMethodName,
                    __internal_result,
                    stopwatch.ElapsedMilliseconds
                );
                return __internal_result;
            }
            catch (Exception __internal_exception)
            {
                _logger.Warning(
                    "{MethodName} throws {@Exception}",
                    qualifiedMethodName,
                    __internal_exception
                );
                throw;
            }
        }
    }
}

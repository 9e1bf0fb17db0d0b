/*
 * Wraps one cache object behind both its writable and read-only interfaces and forwards every call
 * to it unchanged, adding logging around each one. Each method first logs a debug entry with its
 * full name and the argument values, then times the wrapped call with a stopwatch. On return it
 * logs a debug entry with the elapsed milliseconds, and for TryGetLayersDataForView also the
 * returned flag. If the wrapped call throws, the exception is logged as a warning and rethrown, so
 * callers see the same outcome as without the wrapper.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

using System;
using System.Collections.Immutable;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Text;

namespace Eldeza.CadViewEntities.Layers;

#pragma warning disable CS0436

/// <summary>
/// Provides logging for calls of methods of the <see cref="ConcurrentLayerDataForDrawingCache"/> class.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLayerDataForDrawingCache
    : IConcurrentLayerDataForDrawingCache, IConcurrentLayerDataForDrawingReadOnlyCache
{
    #region [.fields.]

    /// <summary>
    /// One logger serves all four methods, and every entry of a call carries the same method name,
    /// so the entry, return and failure lines can be matched.
    /// </summary>
    private readonly ILogger _logger;

    #endregion

    #region [.ctor.]

    /// <summary>Initializes a new instance of the specific class.</summary>
    internal CallLoggerForConcurrentLayerDataForDrawingCache(object @__value, ILogger @logger)
    {
        // Null arguments fail here rather than on the first forwarded call.
        Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
        Guard.ThrowIf.Argument.IsNull(@logger, nameof(logger));
        _logger = @logger;
        // The same object is cast to both interfaces; if it lacks either one, the cast throws
        // InvalidCastException here, at construction.
        __item0 = (IConcurrentLayerDataForDrawingCache)@__value;
        __item1 = (IConcurrentLayerDataForDrawingReadOnlyCache)@__value;
    }

    #endregion

    #region [.private field: '__item0 : ConcurrentLayerDataForDrawingCache'.]

    /// <summary>
    /// Target of the three writing calls: add, update if present, and remove.
    /// </summary>
    private readonly IConcurrentLayerDataForDrawingCache __item0;

    #endregion

    #region [.private field: '__item1 : ConcurrentLayerDataForDrawingCache'.]

    /// <summary>
    /// Target of the read-only lookup; it refers to the same object as __item0.
    /// </summary>
    private readonly IConcurrentLayerDataForDrawingReadOnlyCache __item1;

    #endregion

    #region [.interface implementation: IConcurrentLayerDataForDrawingCache.]

    /// <summary>
    /// Adds the provided <paramref name="layersDataForDrawing"/> with the identifier <paramref name="viewId"/>.
    /// </summary>
    public void AddLayersDataForView(ViewId viewId, LayersDataForRepresentationsDrawing layersDataForDrawing) // Eldeza.CadViewEntities.Layers.ConcurrentLayerDataForDrawingCache
    {
        #region Tracing

        // Fully qualified name of the wrapped method, used as the MethodName value in every log
        // entry of this call.
        const string MethodName = "Eldeza.CadViewEntities.Layers.ConcurrentLayerDataForDrawingCache.AddLayersDataForView";

        // Each argument is rendered through its ToString in interpolation, and the text is built
        // on every call whether or not debug entries are written.
        var arguments = new StringBuilder();
        _ = arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        _ = arguments.Append($"Eldeza.CadViewEntities.Layers.LayersDataForRepresentationsDrawing layersDataForDrawing = {layersDataForDrawing} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            MethodName,
            arguments.ToString());

        // Started after the entry is logged and stopped before the return entry, so the elapsed
        // time covers only the wrapped call.
        var stopwatch = Stopwatch.StartNew();
        #endregion

        try
        {
    
            // The wrapped cache decides whether the data is stored and what happens for an
            // existing view id.
            __item0.AddLayersDataForView(viewId, layersDataForDrawing);

            #region Tracing
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns for {ElapsedTime} ms",
                MethodName,
                stopwatch.ElapsedMilliseconds);
            #endregion

            return ;
        }
        catch (Exception e)
        {
            #region Tracing
            // A failure is logged once as a warning with the exception object itself, then
            // propagated.
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                MethodName,
                e);
            #endregion

            // A bare throw keeps the original stack trace for the caller.
            throw;
        }
    }

    /// <summary>
    /// Updates the <paramref name="layersDataForDrawing"/> with the identifier <paramref name="viewId"/> if the collection contains it.
    /// </summary>
    public void UpdateLayersDataForViewIfContains(ViewId viewId, LayersDataForRepresentationsDrawing layersDataForDrawing) // Eldeza.CadViewEntities.Layers.ConcurrentLayerDataForDrawingCache
    {
        #region Tracing

        const string MethodName = "Eldeza.CadViewEntities.Layers.ConcurrentLayerDataForDrawingCache.UpdateLayersDataForViewIfContains";

        var arguments = new StringBuilder();
        _ = arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        _ = arguments.Append($"Eldeza.CadViewEntities.Layers.LayersDataForRepresentationsDrawing layersDataForDrawing = {layersDataForDrawing} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            MethodName,
            arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        #endregion

        try
        {
    
            // The wrapped cache checks whether the view id is present; this wrapper logs the call
            // the same way either way.
            __item0.UpdateLayersDataForViewIfContains(viewId, layersDataForDrawing);

            #region Tracing
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns for {ElapsedTime} ms",
                MethodName,
                stopwatch.ElapsedMilliseconds);
            #endregion

            return ;
        }
        catch (Exception e)
        {
            #region Tracing
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                MethodName,
                e);
            #endregion

            throw;
        }
    }

    /// <summary>
    /// Removes the information about the layers of the representation drawing stored with the identifier <paramref name="viewId"/>.
    /// </summary>
    public void RemoveLayersDataForView(ViewId viewId) // Eldeza.CadViewEntities.Layers.ConcurrentLayerDataForDrawingCache
    {
        #region Tracing

        const string MethodName = "Eldeza.CadViewEntities.Layers.ConcurrentLayerDataForDrawingCache.RemoveLayersDataForView";

        var arguments = new StringBuilder();
        _ = arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            MethodName,
            arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        #endregion

        try
        {
    
            // Forwarded as is; the outcome for an unknown view id comes from the wrapped cache.
            __item0.RemoveLayersDataForView(viewId);

            #region Tracing
            stopwatch.Stop();
            _logger.Debug(
                "{MethodName} returns for {ElapsedTime} ms",
                MethodName,
                stopwatch.ElapsedMilliseconds);
            #endregion

            return ;
        }
        catch (Exception e)
        {
            #region Tracing
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                MethodName,
                e);
            #endregion

            throw;
        }
    }

    #endregion

    #region [.interface implementation: IConcurrentLayerDataForDrawingReadOnlyCache.]

    /// <summary>Gets the information about the layers of the representation drawing. The return value indicates whether the information is in the collection.</summary>
    public bool TryGetLayersDataForView(ViewId viewId, out LayersDataForRepresentationsDrawing layersData) // Eldeza.CadViewEntities.Layers.ConcurrentLayerDataForDrawingCache
    {
        #region Tracing

        const string MethodName = "Eldeza.CadViewEntities.Layers.ConcurrentLayerDataForDrawingCache.TryGetLayersDataForView";

        var arguments = new StringBuilder();
        _ = arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            MethodName,
            arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        #endregion

        try
        {
            // The wrapped lookup assigns the out value; if it throws, the exception leaves this
            // method and the caller never sees the out value.
            var __returnValue = 
            __item1.TryGetLayersDataForView(viewId, out layersData);

            #region Tracing
            stopwatch.Stop();
            // Only the returned flag is logged, not the layers data written to the out parameter.
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                MethodName,
                __returnValue,
                stopwatch.ElapsedMilliseconds);
            #endregion

            return __returnValue;
        }
        catch (Exception e)
        {
            #region Tracing
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                MethodName,
                e);
            #endregion

            throw;
        }
    }

    #endregion
}

/*
 * Wraps one object that both names layers and converts them to CAD object identifiers, forwarding
 * each call unchanged and logging around it. The name request goes to __item0 and the
 * get-or-create request goes to __item1, both cast from the same object. Each method logs a debug
 * entry with its arguments and times the wrapped call. It then logs the result with the elapsed
 * milliseconds, or logs a warning and rethrows on failure.
 */
using OpenCadObjectService = Prisarix.CadInterop.Services.OpenCadObjectService;
using CadDatabaseCookie = Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie;
using ObjectId = Prisarix.CadInterop.Objects.Primitives.ObjectId;
using Eldeza.Interceptors;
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
/// Provides logging for calls of methods of the <see cref="ConcurrentLayerToObjectIdConverter"/> class.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLayerToObjectIdConverter
    : IConcurrentLayerToObjectIdConverter, IConcurrentLayerNameProvider
{
    #region [.fields.]

    private readonly ILogger _logger;

    #endregion

    #region [.ctor.]

    /// <summary>Initializes a new instance of the specific class.</summary>
    internal CallLoggerForConcurrentLayerToObjectIdConverter(object @__value, ILogger @logger)
    {
        // Null arguments fail here, before the casts.
        Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
        Guard.ThrowIf.Argument.IsNull(@logger, nameof(logger));
        _logger = @logger;
        // Both casts act on the same object; if it lacks either interface, construction fails with
        // InvalidCastException.
        __item0 = (IConcurrentLayerNameProvider)@__value;
        __item1 = (IConcurrentLayerToObjectIdConverter)@__value;
    }

    #endregion

    #region [.private field: '__item0 : ConcurrentLayerToObjectIdConverter'.]

    /// <summary>
    /// Handles GetLayerName only.
    /// </summary>
    private readonly IConcurrentLayerNameProvider __item0;

    #endregion

    #region [.private field: '__item1 : ConcurrentLayerToObjectIdConverter'.]

    /// <summary>
    /// Handles GetOrCreate only; same object as __item0.
    /// </summary>
    private readonly IConcurrentLayerToObjectIdConverter __item1;

    #endregion

    #region [.interface implementation: IConcurrentLayerNameProvider.]

    /// <summary>Gets the name of the provided layer.</summary>
    public string GetLayerName(Layer layer, bool is2DDocument) // Eldeza.CadViewEntities.Layers.ConcurrentLayerToObjectIdConverter
    {
        #region Tracing

        // Name of the wrapped method, repeated in the entry, return and failure messages of one
        // call.
        const string MethodName = "Eldeza.CadViewEntities.Layers.ConcurrentLayerToObjectIdConverter.GetLayerName";

        var arguments = new StringBuilder();
        _ = arguments.Append($"Eldeza.CadViewEntities.Layers.Layer layer = {layer} ");
        // The 2D flag is recorded because it is passed on to the wrapped provider along with the
        // layer.
        _ = arguments.Append($"bool is2DDocument = {is2DDocument} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            MethodName,
            arguments.ToString());

        // Timing starts after the entry message, so it covers only the forwarded call.
        var stopwatch = Stopwatch.StartNew();
        #endregion

        try
        {
            var __returnValue = 
            __item0.GetLayerName(layer, is2DDocument);

            #region Tracing
            stopwatch.Stop();
            // The returned layer name is written into the return entry.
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

            // A bare throw keeps the original stack trace.
            throw;
        }
    }

    #endregion

    #region [.interface implementation: IConcurrentLayerToObjectIdConverter.]

    /// <summary>Gets or creates the object identifier that defines the layer converted from the provided layer.</summary>
    /// <returns>The object identifier that defines the layer converted from the provided layer.</returns>
    public ObjectId GetOrCreate(OpenCadObjectService openCadObjectService, CadDatabaseCookie database, Layer layer, bool is2DDocument) // Eldeza.CadViewEntities.Layers.ConcurrentLayerToObjectIdConverter
    {
        #region Tracing

        const string MethodName = "Eldeza.CadViewEntities.Layers.ConcurrentLayerToObjectIdConverter.GetOrCreate";

        var arguments = new StringBuilder();
        // OpenCadObjectService is a ref-like type, so it cannot be boxed or interpolated; fixed
        // text is written instead of its value.
        _ = arguments.Append("Prisarix.CadInterop.Services.OpenCadObjectService openCadObjectService = RefLike type without ToString() method ");
        _ = arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
        _ = arguments.Append($"Eldeza.CadViewEntities.Layers.Layer layer = {layer} ");
        _ = arguments.Append($"bool is2DDocument = {is2DDocument} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            MethodName,
            arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        #endregion

        try
        {
            // Forwarded with the service, database and layer unchanged; any creation of a layer
            // happens in the wrapped converter.
            var __returnValue = 
            __item1.GetOrCreate(openCadObjectService, database, layer, is2DDocument);

            #region Tracing
            stopwatch.Stop();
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
            // A failed get-or-create is logged as a warning and then rethrown with its original
            // stack trace.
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

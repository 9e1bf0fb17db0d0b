/*
 * Logs calls to a provider of layer object identifiers and forwards them unchanged. GetOrCreate
 * logs a debug entry with the database and layer parameters and times the wrapped call. It then
 * logs the returned identifier with the elapsed milliseconds, or logs a warning and rethrows if
 * the call fails.
 */
using ObjectId = Prisarix.CadInterop.Objects.Primitives.ObjectId;
using OpenCadObjectService = Prisarix.CadInterop.Services.OpenCadObjectService;
using CadDatabaseCookie = Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie;
using Eldeza.Interceptors;
using Eldeza.LayersSettings.DataModel;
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
/// Provides logging for calls of methods of the <see cref="LayerObjectIdProvider"/> class.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForLayerObjectIdProvider : ILayerObjectIdProvider
{
    #region [.fields.]

    private readonly ILogger _logger;

    #endregion

    #region [.ctor.]

    /// <summary>Initializes a new instance of the specific class.</summary>
    internal CallLoggerForLayerObjectIdProvider(ILayerObjectIdProvider @__value, ILogger @logger)
    {
        // Null checks come first; the wrapped value is already typed as the interface, so no cast
        // is made.
        Guard.ThrowIf.Argument.IsNull(@__value, nameof(@__value));
        Guard.ThrowIf.Argument.IsNull(@logger, nameof(logger));
        _logger = @logger;
        __item0 = @__value;
    }

    #endregion

    #region [.private field: '__item0 : LayerObjectIdProvider'.]

    /// <summary>
    /// Receives every forwarded call.
    /// </summary>
    private readonly ILayerObjectIdProvider __item0;

    #endregion

    #region [.interface implementation: ILayerObjectIdProvider.]

    /// <summary>
    /// Gets or creates the identifier of the layer object for the provided layer parameters.
    /// </summary>
    public ObjectId GetOrCreate(OpenCadObjectService openCadObjectService, CadDatabaseCookie database, LayerParameters layerParameters) // Eldeza.CadViewEntities.Layers.LayerObjectIdProvider
    {
        #region Tracing

        // Name used in all three kinds of entry for this call.
        const string MethodName = "Eldeza.CadViewEntities.Layers.LayerObjectIdProvider.GetOrCreate";

        var arguments = new StringBuilder();
        // The ref-like service cannot be interpolated, so fixed text is written for it instead of
        // its value.
        _ = arguments.Append("Prisarix.CadInterop.Services.OpenCadObjectService openCadObjectService = RefLike type without ToString() method ");
        _ = arguments.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
        _ = arguments.Append($"Eldeza.LayersSettings.DataModel.LayerParameters layerParameters = {layerParameters} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            MethodName,
            arguments.ToString());

        // Started after the entry is logged and stopped before the return entry is written.
        var stopwatch = Stopwatch.StartNew();
        #endregion

        try
        {
            // The wrapped provider decides whether an existing object is found or a new one is
            // created.
            var __returnValue = 
            __item0.GetOrCreate(openCadObjectService, database, layerParameters);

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
            // Failure is logged as a warning, then rethrown unchanged.
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                MethodName,
                e);
            #endregion

            // A bare throw preserves the original stack trace.
            throw;
        }
    }

    #endregion

}

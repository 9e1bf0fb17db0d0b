/*
 * Wraps another view-representation creator and logs each call made through it, while passing the
 * call on unchanged. The constructor takes the inner creator and a logger. Each of the three
 * members then takes the same path: log the call at debug level, start a stopwatch, delegate to
 * the inner object, log the result with the elapsed milliseconds, and return it. A thrown
 * exception is logged as a warning and rethrown, so callers see the same result or failure they
 * would get from the inner creator directly.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

using Eldeza.CadViewEntities;
using Eldeza.GraphicSymbol;
using Eldeza.Interceptors;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;

#nullable disable

namespace Eldeza.CadViewDocuments
{
  /// <summary>
  /// The debugger steps over this wrapper, so stepping into a call through it lands in the wrapped
  /// creator instead.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [InterceptorProxyClass]
  internal sealed class CallLoggerForAxisRepresentationCreator : IViewRepresentationCreator
  {
    /// <summary>
    /// The wrapped creator; every member forwards to it, and it is the only source of the values
    /// returned here.
    /// </summary>
    private readonly IViewRepresentationCreator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForAxisRepresentationCreator(IViewRepresentationCreator __value, ILogger logger)    {
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      __item0 = __value;
    }

    /// <summary>
    /// Arguments are rendered with their ToString output into one string before the stopwatch
    /// starts, so formatting time is not counted in the logged duration.
    /// </summary>
    public Eldeza.CadViewEntities.IViewRepresentation CreateViewRepresentation(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData> parentProductInstanceData, Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory, Eldeza.CadViewDocuments.RepresentationCreationContext creationContext)    {
      // The logged name is this fixed literal and is not read from the wrapped object, so it stays
      // the same whatever creator is passed in.
      string methodName = "Eldeza.CadViewDocuments.AxisRepresentationCreator.CreateViewRepresentation";
      StringBuilder arguments = new StringBuilder();
      arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
      arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
      // A null parent entry interpolates as nothing after the equals sign rather than throwing.
      arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
      arguments.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
      arguments.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
      LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
      System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
      var result = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);
      // The stopwatch is stopped only on success. ElapsedMilliseconds truncates to whole
      // milliseconds, so a 2.7 ms call is logged as 2.
      stopwatch.Stop();
      LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
      return result;
      }
      catch (Exception __exception)
      {
      // No elapsed time is logged on failure, and the bare throw rethrows the original exception
      // with its stack trace intact.
      LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, __exception);
      throw;
      }
    }

    public System.Type DocumentType 
    {
      get
      {
        // The getter follows the same log, time and forward pattern, with an empty argument list.
        string methodName = "Eldeza.CadViewDocuments.AxisRepresentationCreator.get_DocumentType";
        StringBuilder arguments = new StringBuilder();
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
        var result = __item0.DocumentType;
        stopwatch.Stop();
        LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
        }
        catch (Exception __exception)
        {
        LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, __exception);
        throw;
        }
      }
    }

    public System.Type DataType 
    {
      get
      {
        string methodName = "Eldeza.CadViewDocuments.AxisRepresentationCreator.get_DataType";
        StringBuilder arguments = new StringBuilder();
        LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", methodName, arguments.ToString());
        System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
        var result = __item0.DataType;
        stopwatch.Stop();
        LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
        }
        catch (Exception __exception)
        {
        LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", methodName, __exception);
        throw;
        }
      }
    }
  }
}

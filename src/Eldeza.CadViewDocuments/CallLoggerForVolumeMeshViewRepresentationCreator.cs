/*
 * Forwards each IViewRepresentationCreator member to a wrapped creator and returns its result
 * unchanged, adding log entries around every call. A member first logs a fixed method name with
 * the text of its arguments at debug level. It then times the forwarded call and logs the result
 * with the elapsed milliseconds. If the wrapped call throws, it logs a warning and rethrows the
 * same exception. The two readonly fields assigned in the constructor are the only state.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Immutable;
using System.Diagnostics;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments
{
  /// <summary>
  /// DebuggerStepThrough lets the debugger skip these members when stepping, landing in the wrapped
  /// creator.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [InterceptorProxyClassAttribute]
  internal sealed class CallLoggerForVolumeMeshViewRepresentationCreator
    :
    IViewRepresentationCreator
  {
    /// <summary>
    /// Target of every forwarded call; readonly, so one proxy always forwards to the same creator.
    /// </summary>
    private readonly IViewRepresentationCreator __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    internal
    CallLoggerForVolumeMeshViewRepresentationCreator(IViewRepresentationCreator __value, Prisarix.Common.Logging.ILogger logger)
    {
      // Both constructor arguments are null-checked before any field is assigned.
      Guard.ThrowIf.Argument.IsNull(__value, "__value");
      Guard.ThrowIf.Argument.IsNull(logger, "logger");
      this._logger = logger;
      __item0 = __value;
    }

    public Eldeza.CadViewEntities.IViewRepresentation 
      CreateViewRepresentation
      (
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData
        , 
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData
        , 
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData
        , 
        Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory
        , 
        Eldeza.CadViewDocuments.RepresentationCreationContext creationContext
      )
    {
      // This literal names VolumeMeshViewRepresentationCreator, not this proxy class, so log
      // entries read as calls to that creator. It is fixed text, not taken from the wrapped
      // object's type.
      var methodName = "Eldeza.CadViewDocuments.VolumeMeshViewRepresentationCreator.CreateViewRepresentation";
      var sb = new System.Text.StringBuilder();
      // Each argument is written as "type name = value " using its ToString. A null optional
      // parent argument contributes empty text after its "=".
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
      sb.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
      sb.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
      // Logging happens before forwarding, so the argument text is recorded even when the wrapped
      // call fails.
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      // Started after the entry log, so building and logging the argument text are not included in
      // the measured time.
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);
        stopwatch.Stop();
        // This entry is reached only when the wrapped call returns. Whole milliseconds are
        // reported, so a 1.9 ms call logs 1.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch(System.Exception exc)
      {
        // On failure the exception object is logged at warning level, with no elapsed time.
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
        // A bare throw keeps the original exception and stack trace for the caller.
        throw;
      }
    }

    public System.Type DocumentType
    {
      get
      {
        var methodName = "Eldeza.CadViewDocuments.VolumeMeshViewRepresentationCreator.get_DocumentType";
        var sb = new System.Text.StringBuilder();
        // With no arguments the builder is empty, so the logged argument text is an empty string.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
          var result = __item0.DocumentType;
          stopwatch.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
          return result;
        }
        catch(System.Exception exc)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
          throw;
        }
      }
    }

    public System.Type DataType
    {
      get
      {
        var methodName = "Eldeza.CadViewDocuments.VolumeMeshViewRepresentationCreator.get_DataType";
        var sb = new System.Text.StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
          var result = __item0.DataType;
          stopwatch.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
          return result;
        }
        catch(System.Exception exc)
        {
          _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
          throw;
        }
      }
    }

  }
}

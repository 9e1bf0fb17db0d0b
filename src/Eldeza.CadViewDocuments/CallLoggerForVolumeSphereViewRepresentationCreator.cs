/*
 * Delegates each IViewRepresentationCreator member to a wrapped creator and returns its result
 * unchanged, logging before and after each call. Each member logs a fixed method name with its
 * argument text at debug level, then times the forwarded call with a Stopwatch. It then logs
 * either the return value with elapsed milliseconds or, on an exception, a warning before
 * rethrowing. The two readonly fields assigned in the constructor hold all the state.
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
  /// DebuggerStepThrough causes the debugger to step over these members and into the wrapped
  /// creator.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [InterceptorProxyClassAttribute]
  internal sealed class CallLoggerForVolumeSphereViewRepresentationCreator
    :
    IViewRepresentationCreator
  {
    /// <summary>
    /// Every member forwards to this creator; it is readonly and so fixed for the proxy's lifetime.
    /// </summary>
    private readonly IViewRepresentationCreator __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    internal
    CallLoggerForVolumeSphereViewRepresentationCreator(IViewRepresentationCreator __value, Prisarix.Common.Logging.ILogger logger)
    {
      // Both arguments pass null checks before any field is assigned.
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
      // This literal names VolumeSphereViewRepresentationCreator rather than this proxy and is
      // fixed text, not derived from the wrapped object's type.
      var methodName = "Eldeza.CadViewDocuments.VolumeSphereViewRepresentationCreator.CreateViewRepresentation";
      var sb = new System.Text.StringBuilder();
      // Values are formatted with ToString via interpolation; when the optional parent argument is
      // null, its segment has empty text after the "=".
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
      sb.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
      sb.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
      // Written before forwarding, so the arguments are recorded even if the wrapped creator
      // throws.
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      // Starting the timer here leaves argument formatting and the entry log out of the measured
      // time.
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);
        stopwatch.Stop();
        // This entry is written only after a successful return, with whole milliseconds; a call of
        // 2.6 ms logs 2.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch(System.Exception exc)
      {
        // On failure the exception object is logged at warning level, and no elapsed time is
        // recorded.
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
        // A bare throw rethrows the original exception and keeps its stack trace for callers.
        throw;
      }
    }

    public System.Type DocumentType
    {
      get
      {
        var methodName = "Eldeza.CadViewDocuments.VolumeSphereViewRepresentationCreator.get_DocumentType";
        var sb = new System.Text.StringBuilder();
        // No arguments exist for a getter, so the StringBuilder stays empty and the argument text
        // logged is empty.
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
        var methodName = "Eldeza.CadViewDocuments.VolumeSphereViewRepresentationCreator.get_DataType";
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

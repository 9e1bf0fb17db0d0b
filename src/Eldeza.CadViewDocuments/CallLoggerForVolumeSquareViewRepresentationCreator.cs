/*
 * Forwards every IViewRepresentationCreator member to a wrapped creator and hands back its result
 * unchanged, with logging around each call. Each member logs a fixed method name plus its argument
 * text at debug level and starts a Stopwatch. It then forwards the call and logs the return value
 * with elapsed milliseconds. If the call throws, it logs a warning and rethrows the same
 * exception. Only the two readonly fields from the constructor are kept between calls.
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
  /// DebuggerStepThrough makes stepping skip these members and go into the wrapped creator.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [InterceptorProxyClassAttribute]
  internal sealed class CallLoggerForVolumeSquareViewRepresentationCreator
    :
    IViewRepresentationCreator
  {
    /// <summary>
    /// Destination of all forwarded calls; readonly, so it is fixed once the constructor runs.
    /// </summary>
    private readonly IViewRepresentationCreator __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    internal
    CallLoggerForVolumeSquareViewRepresentationCreator(IViewRepresentationCreator __value, Prisarix.Common.Logging.ILogger logger)
    {
      // Both constructor arguments are checked for null before either field is assigned.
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
      // The literal names VolumeSquareViewRepresentationCreator, not this proxy class, and stays
      // the same whatever object is wrapped.
      var methodName = "Eldeza.CadViewDocuments.VolumeSquareViewRepresentationCreator.CreateViewRepresentation";
      var sb = new System.Text.StringBuilder();
      // Interpolation uses each argument's ToString. A null parentProductInstanceData prints as
      // empty text, so its part ends in "= " followed by the space separator.
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
      sb.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
      sb.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
      // Logging the entry first keeps the arguments in the log even when the forwarded call
      // throws.
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      // The timer begins after the argument text is built and logged, so it measures only the
      // forwarded call.
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);
        stopwatch.Stop();
        // This entry is only written on a normal return, and elapsed time is truncated to whole
        // milliseconds, so 0.9 ms shows as 0.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch(System.Exception exc)
      {
        // The failure entry is logged at warning level with the exception object, and no elapsed
        // time is logged.
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
        // A bare throw sends the original exception, with its stack trace, on to the caller.
        throw;
      }
    }

    public System.Type DocumentType
    {
      get
      {
        var methodName = "Eldeza.CadViewDocuments.VolumeSquareViewRepresentationCreator.get_DocumentType";
        var sb = new System.Text.StringBuilder();
        // A getter has no arguments, so the logged argument text is the empty builder's empty
        // string.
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
        var methodName = "Eldeza.CadViewDocuments.VolumeSquareViewRepresentationCreator.get_DataType";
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

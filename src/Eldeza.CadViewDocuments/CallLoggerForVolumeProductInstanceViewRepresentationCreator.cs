/*
 * Passes each IViewRepresentationCreator member through to a wrapped creator and returns what it
 * returns, adding logging around each call. Each member builds a fixed method name and an argument
 * text, logs them at debug level, and starts a Stopwatch. It then forwards the call and logs the
 * result with elapsed milliseconds, or, if the call throws, logs a warning and rethrows. Nothing
 * is shared between calls beyond the two readonly fields from the constructor.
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
  /// DebuggerStepThrough makes the debugger step over this proxy and into the wrapped creator's
  /// code.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [InterceptorProxyClassAttribute]
  internal sealed class CallLoggerForVolumeProductInstanceViewRepresentationCreator
    :
    IViewRepresentationCreator
  {
    /// <summary>
    /// Creator that every call is delegated to; readonly, so it cannot be swapped after
    /// construction.
    /// </summary>
    private readonly IViewRepresentationCreator __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    internal
    CallLoggerForVolumeProductInstanceViewRepresentationCreator(IViewRepresentationCreator __value, Prisarix.Common.Logging.ILogger logger)
    {
      // Null checks on both arguments run before either field is set.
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
      // The fixed literal names VolumeProductInstanceViewRepresentationCreator instead of this
      // proxy class, and it does not depend on the runtime type of the wrapped object.
      var methodName = "Eldeza.CadViewDocuments.VolumeProductInstanceViewRepresentationCreator.CreateViewRepresentation";
      var sb = new System.Text.StringBuilder();
      // Each segment relies on the argument's ToString; a null parentProductInstanceData leaves
      // nothing after its "=" except the trailing space.
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
      sb.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
      sb.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
      // The call is logged before it is forwarded, so arguments appear in the log even when the
      // wrapped creator throws.
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      // The timer starts after argument formatting and logging, so only the forwarded call is
      // measured.
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);
        stopwatch.Stop();
        // Logged only on a normal return, with elapsed time in whole milliseconds; a 0.4 ms call
        // shows as 0.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch(System.Exception exc)
      {
        // The failure entry carries the exception object at warning level and omits the elapsed
        // time.
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
        // A bare throw propagates the same exception with its original stack trace.
        throw;
      }
    }

    public System.Type DocumentType
    {
      get
      {
        var methodName = "Eldeza.CadViewDocuments.VolumeProductInstanceViewRepresentationCreator.get_DocumentType";
        var sb = new System.Text.StringBuilder();
        // Property getters have no arguments, so an empty argument text is logged.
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
        var methodName = "Eldeza.CadViewDocuments.VolumeProductInstanceViewRepresentationCreator.get_DataType";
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

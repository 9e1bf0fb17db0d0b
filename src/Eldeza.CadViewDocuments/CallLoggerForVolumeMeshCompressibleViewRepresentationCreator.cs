/*
 * Wraps another IViewRepresentationCreator and forwards each of its members to it, returning the
 * wrapped result unchanged while writing log entries around the call. Each member logs a fixed
 * method name and its argument text at debug level, then times the forwarded call with a
 * Stopwatch. On success it logs the return value and the elapsed milliseconds. On an exception it
 * logs a warning and rethrows. The only state is the two readonly fields set in the constructor.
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
  /// DebuggerStepThrough makes the debugger step over these members, so stepping into a call lands
  /// in the wrapped creator instead.
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [InterceptorProxyClassAttribute]
  internal sealed class CallLoggerForVolumeMeshCompressibleViewRepresentationCreator
    :
    IViewRepresentationCreator
  {
    /// <summary>
    /// Wrapped creator that receives every forwarded call; it is readonly and so stays the same
    /// object for the proxy's lifetime.
    /// </summary>
    private readonly IViewRepresentationCreator __item0;
    private readonly Prisarix.Common.Logging.ILogger _logger;
    internal
    CallLoggerForVolumeMeshCompressibleViewRepresentationCreator(IViewRepresentationCreator __value, Prisarix.Common.Logging.ILogger logger)
    {
      // Both arguments are null-checked before either field is assigned.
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
      // The logged name is this literal. It names VolumeMeshCompressibleViewRepresentationCreator
      // rather than this proxy class and is not read from the wrapped object's runtime type.
      var methodName = "Eldeza.CadViewDocuments.VolumeMeshCompressibleViewRepresentationCreator.CreateViewRepresentation";
      var sb = new System.Text.StringBuilder();
      // Interpolation formats each argument through its ToString. A null parentProductInstanceData
      // formats as empty text, so its segment ends in "= " followed by the separating space.
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
      sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
      sb.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
      sb.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
      // The entry is logged before the forwarded call, so the arguments appear in the log even
      // when that call throws.
      _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
      // The timer starts after the argument text is built and logged, so that work is excluded
      // from the reported time.
      var stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        var result = __item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);
        stopwatch.Stop();
        // This entry is written only on success. ElapsedMilliseconds is a whole number, so a call
        // of 0.7 ms logs 0.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        return result;
      }
      catch(System.Exception exc)
      {
        _logger.Warning("{MethodName} throws {@Exception}", methodName, exc);
        // A bare throw rethrows the original exception with its stack trace intact, so callers see
        // exactly what the wrapped creator threw.
        throw;
      }
    }

    public System.Type DocumentType
    {
      get
      {
        var methodName = "Eldeza.CadViewDocuments.VolumeMeshCompressibleViewRepresentationCreator.get_DocumentType";
        var sb = new System.Text.StringBuilder();
        // The getters take no arguments, so the StringBuilder stays empty and the argument text is
        // an empty string.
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
        var methodName = "Eldeza.CadViewDocuments.VolumeMeshCompressibleViewRepresentationCreator.get_DataType";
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

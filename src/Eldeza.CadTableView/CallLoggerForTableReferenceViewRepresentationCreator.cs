/*
 * Wraps an IViewRepresentationCreator so that CreateViewRepresentation and the DocumentType and
 * DataType getters are logged and timed around the forwarded call. Each member logs its name and
 * arguments at Debug, runs the wrapped member under a Stopwatch, and logs the returned value with
 * the elapsed milliseconds. If the wrapped member throws, the exception is logged as a Warning and
 * rethrown. The wrapped creator produces every result.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Logging;
namespace Eldeza.CadTableView;
[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForTableReferenceViewRepresentationCreator : IViewRepresentationCreator
{
    #region private constant variables

    /// <summary>
    /// The wrapped creator, fixed at construction. Every member of this class forwards to it.
    /// </summary>
    private readonly IViewRepresentationCreator __item0;
    private readonly ILogger _logger;
    #endregion
    #region interface constructors

    /// <summary>
    /// Guards run before assignment, so an instance with a null creator or logger is never
    /// constructed.
    /// </summary>
    internal CallLoggerForTableReferenceViewRepresentationCreator(
        IViewRepresentationCreator __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger); 

    _logger = logger;
        __item0 = __value;

    }
    #endregion
    #region public methods

    public IViewRepresentation CreateViewRepresentation(IDataCacheEntry<IDrawableObjectData> objectData,IDataCacheEntry<IDwgViewData> viewData,IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,IConcurrentRepresentationFactory representationFactory,RepresentationCreationContext creationContext)
    {
        // The log name refers to TableReferenceViewRepresentationCreator rather than this class,
        // so log entries read as calls to that type.
        var methodName =$"Eldeza.CadTableView.{nameof(TableReferenceViewRepresentationCreator)}.{nameof(CreateViewRepresentation)}";
        var methodParameters = new StringBuilder();
        // Each argument line contains the full type name, the parameter name and the value's
        // ToString text. A trailing space separates it from the next line, so the logged text is
        // one line with five parts.
        methodParameters.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> {nameof(objectData)} = {objectData} ");
        methodParameters.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> {nameof(viewData)} = {viewData} ");
        // A null parent entry is allowed. It logs as empty text after the equals sign and is
        // forwarded unchanged.
        methodParameters.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? {nameof(parentProductInstanceData)} = {parentProductInstanceData} ");
        methodParameters.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory {nameof(representationFactory)} = {representationFactory} ");
        methodParameters.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext {nameof(creationContext)} = {creationContext} ");
        _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, methodParameters.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
        // Forwarded with the arguments in the order received. The stopwatch started just before
        // the try block measures this call.
        var methodResult = __item0.CreateViewRepresentation(objectData,viewData,parentProductInstanceData,representationFactory,creationContext);
        stopWatch.Stop();
        _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, methodResult, stopWatch.ElapsedMilliseconds);
        return methodResult;

        }
        catch (Exception ex)
        {
            // Logged at Warning, not Debug, so failures can show at a log level that hides the
            // call and return entries. The Stopwatch is left running, and no elapsed time is
            // reported for a failed call.
            _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, ex);
            throw;
        }
    }

    public Type DocumentType
    {
        get
        {var methodName =$"Eldeza.CadTableView.{nameof(TableReferenceViewRepresentationCreator)}.get_DocumentType";
            var methodParameters = new StringBuilder();
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, methodParameters.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
        // Not cached: each read writes two Debug entries and reaches the wrapped creator.
        var propertyResult = __item0.DocumentType;
        stopWatch.Stop();
        _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, propertyResult, stopWatch.ElapsedMilliseconds);
        return propertyResult;

            }
            catch(Exception ex)
            {
            _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, ex);
                throw;
            }

        }
    }
    public Type DataType
    {
        get
        {var methodName =$"Eldeza.CadTableView.{nameof(TableReferenceViewRepresentationCreator)}.get_DataType";
            var methodParameters = new StringBuilder();
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, methodParameters.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
        var propertyResult = __item0.DataType;
        stopWatch.Stop();
        _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, propertyResult, stopWatch.ElapsedMilliseconds);
        return propertyResult;

            }
            catch(Exception ex)
            {
            _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, ex);
                throw;
            }

        }
    }
    #endregion
}

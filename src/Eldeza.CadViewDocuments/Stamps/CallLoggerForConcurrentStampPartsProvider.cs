/*
 * Wraps another stamp parts provider and logs every call made through it. Before delegating, each
 * method logs the method name and a text of its arguments at debug level. It then times the inner
 * call with a stopwatch and logs the return value and the elapsed milliseconds. Any exception from
 * the inner provider is logged as a warning and rethrown, so callers get the same results and
 * failures as from the inner provider alone. No state is kept beyond the inner provider and the
 * logger given to the constructor.
 */
using Eldeza.CadViewEntities;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Stamps;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentStampPartsProvider : IConcurrentStampPartsProvider
{
    public bool TryPrepareParts(CadController cadController, InstanceId stampId, StampFrameFormat frameFormat, ReadOnlyList<StampTableRequest> tables, out StampParts parts)
    {
        // The logged name is the inner implementation's method, not this wrapper's.
        var methodName = "Eldeza.CadViewDocuments.Stamps.ConcurrentStampPartsProvider.TryPrepareParts";
        var args = new System.Text.StringBuilder();
        // `cadController` and `tables` are logged as fixed text, not as values; only `stampId` and
        // `frameFormat` are formatted into the message.
        args.Append("Eldeza.CadViewEntities.CadController cadController = RefLike type without ToString() method ");
        args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId stampId = {stampId} ");
        args.Append($"Eldeza.ModelsRepository.BasicData.Documentation.StampFrameFormat frameFormat = {frameFormat} ");
        args.Append("Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.CadViewDocuments.Stamps.StampTableRequest> tables = RefLike type without ToString() method ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The out parameter `parts` is assigned by the inner call and passed straight through
            // to the caller.
            var retVal = _inner.TryPrepareParts(cadController, stampId, frameFormat, tables, out parts);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, retVal, stopwatch.ElapsedMilliseconds);
            return retVal;
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            // A bare `throw` rethrows the same exception object with its original stack trace.
            throw;
        }
    }

    public bool TryGetInnerFrame(CadController cadController, StampFrameFormat frameFormat, out StampInnerFrame innerFrame)
    {
        var methodName = "Eldeza.CadViewDocuments.Stamps.ConcurrentStampPartsProvider.TryGetInnerFrame";
        var args = new System.Text.StringBuilder();
        // As in `TryPrepareParts`, only `frameFormat` is formatted; the controller is described by
        // fixed text.
        args.Append("Eldeza.CadViewEntities.CadController cadController = RefLike type without ToString() method ");
        args.Append($"Eldeza.ModelsRepository.BasicData.Documentation.StampFrameFormat frameFormat = {frameFormat} ");

        _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The out parameter `innerFrame` comes straight from the inner provider.
            var retVal = _inner.TryGetInnerFrame(cadController, frameFormat, out innerFrame);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, retVal, stopwatch.ElapsedMilliseconds);
            return retVal;
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    internal CallLoggerForConcurrentStampPartsProvider(IConcurrentStampPartsProvider __value, ILogger logger)
    {
        // Both dependencies are required, so the logging and delegation steps never see null.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        this._logger = logger;
        this._inner = __value;
    }

    private readonly IConcurrentStampPartsProvider _inner;
    private readonly ILogger _logger;}

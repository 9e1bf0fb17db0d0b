/*
 * Wraps an element graphic symbol data factory so that each CreateGraphicSymbolData call is
 * logged. The arguments are formatted and logged at debug level, and the call is forwarded
 * unchanged to the wrapped factory and timed. On success the result and the elapsed milliseconds
 * are logged at debug level and the result is returned. On failure the exception is logged as a
 * warning and rethrown.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.DataCacheControllers;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentElementGraphicSymbolDataFactory
    : IConcurrentGraphicSymbolDataFactory<IElementGraphicSymbol, IElementGraphicSymbolData>
{
    /// <summary>
    /// The wrapped factory that receives every call; it is set once in the constructor and never
    /// replaced.
    /// </summary>
    private readonly IConcurrentGraphicSymbolDataFactory<IElementGraphicSymbol, IElementGraphicSymbolData> __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are checked before either field is assigned, so a null argument stops
    /// construction before any state is stored.
    /// </summary>
    internal CallLoggerForConcurrentElementGraphicSymbolDataFactory(IConcurrentGraphicSymbolDataFactory<IElementGraphicSymbol, IElementGraphicSymbolData> __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public IElementGraphicSymbolData CreateGraphicSymbolData(IConcurrentCacheAccess<IBoundProductInstanceData> boundInstanceDataAccess, IConcurrentCacheAccess<IProductInstanceData> productInstanceDataCacheAccess, IElementGraphicSymbol graphicSymbol)
    {
        // The logged method name is that of the wrapped class, so log entries read as calls to
        // ConcurrentElementGraphicSymbolDataFactory rather than to this wrapper.
        const string method = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories.ConcurrentElementGraphicSymbolDataFactory.CreateGraphicSymbolData";
        // Each argument is written as its declared type, its name and its ToString text, followed
        // by a space, and all of them go into one string logged as the Arguments property.
        var args = new StringBuilder();
        args.Append($"Eldeza.DataCacheControllers.IConcurrentCacheAccess<Eldeza.ModelsRepository.DataCache.IBoundProductInstanceData> boundInstanceDataAccess = {boundInstanceDataAccess} ");

        args.Append($"Eldeza.DataCacheControllers.IConcurrentCacheAccess<Eldeza.ModelsRepository.DataCache.IProductInstanceData> productInstanceDataCacheAccess = {productInstanceDataCacheAccess} ");

        args.Append($"Eldeza.ModelsRepository.BasicData.IElementGraphicSymbol graphicSymbol = {graphicSymbol} ");

        _logger.Debug("{MethodName} is called {Arguments}", method, args.ToString());
        // The stopwatch starts only after the call has been logged, so ElapsedTime excludes
        // argument formatting and logging.
        var sw = Stopwatch.StartNew();
        try
        {
            var result = __item0.CreateGraphicSymbolData(boundInstanceDataAccess, productInstanceDataCacheAccess, graphicSymbol);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method, result, sw.ElapsedMilliseconds);
            return result;
        }
        catch(Exception ex)
        {
            // No elapsed time is logged on this path. The bare throw rethrows the exception with
            // its original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", method, ex);
            throw;
        }
    }

}

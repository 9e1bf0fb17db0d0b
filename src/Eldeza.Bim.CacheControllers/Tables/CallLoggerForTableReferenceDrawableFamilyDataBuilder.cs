/*
 * Wraps another predefined drawable family data builder and forwards each call to it unchanged,
 * adding logging around the call. Both members follow the same order: log the call with its
 * arguments at debug level, time the inner call, then log the return value with the elapsed
 * milliseconds. If the inner call throws, the exception is logged at warning level and rethrown,
 * so callers see the same result or exception as without the wrapper.
 */
namespace Eldeza.Bim.CacheControllers.Tables;

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Bim.CacheControllers;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForTableReferenceDrawableFamilyDataBuilder : ISpecificPredefinedDrawableFamilyDataBuilder
{
    /// <summary>
    /// Both arguments are required; the wrapped builder receives every call made on this instance.
    /// </summary>
    internal CallLoggerForTableReferenceDrawableFamilyDataBuilder(
        ISpecificPredefinedDrawableFamilyDataBuilder __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(FamilyId familyId)
    {
        // The logged name is the wrapped class's method, not this wrapper's, so log entries read
        // as calls on the table reference builder.
        const string methodName = "Eldeza.Bim.CacheControllers.Tables.TableReferenceDrawableFamilyDataBuilder.GetOrAddDataCacheEntry";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.GetOrAddDataCacheEntry(familyId);
            // The stopwatch is stopped before logging, so the elapsed time covers only the inner
            // call.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the original exception with its stack trace intact.
            throw;
        }
    }

    public Type FacadeType
    {
        get
        {
            const string methodName = "Eldeza.Bim.CacheControllers.Tables.TableReferenceDrawableFamilyDataBuilder.get_FacadeType";

            // A getter has no arguments, so the argument text stays empty and the entry shows an
            // empty argument list.
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.FacadeType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

                return returnValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    private readonly ISpecificPredefinedDrawableFamilyDataBuilder __item0;

    private readonly ILogger _logger;
}

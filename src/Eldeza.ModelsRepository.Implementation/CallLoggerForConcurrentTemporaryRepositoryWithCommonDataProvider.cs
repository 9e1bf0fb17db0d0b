/*
 * Wraps an object that is both an IConcurrentTemporaryRepositoryWithCommonDataProvider and
 * IDisposable. Every read of DataProvider and every Dispose call is logged at Debug with its
 * elapsed milliseconds. Any exception is logged as a Warning and rethrown. The constructor casts
 * one object to both interfaces; the property reads through the first view and Dispose calls
 * through the second.
 */
using Eldeza.Interceptors;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataProviderAccess;

namespace Eldeza.ModelsRepository.Implementation;

[InterceptorProxyClassAttribute]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentTemporaryRepositoryWithCommonDataProvider :  IDisposable, IConcurrentTemporaryRepositoryWithCommonDataProvider
{

    #region Implementation of interface "Eldeza.ModelsRepository.IConcurrentTemporaryRepositoryWithCommonDataProvider"

    /// <summary>
    /// Each property read is logged as a separate call, so code that reads it often produces one
    /// pair of entries per read. The returned provider is not wrapped.
    /// </summary>
    public IRepositoryDataProvider DataProvider
    {
        get
        {
            const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentTemporaryRepositoryWithCommonDataProvider.get_DataProvider";

            var sb = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.DataProvider;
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

    #endregion

    public void Dispose()
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ConcurrentTemporaryRepositoryWithCommonDataProvider.Dispose";

        var sb = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item1.Dispose();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// A non-null object lacking either interface fails with InvalidCastException from the casts
    /// below. Here __item0 is the repository view and __item1 the disposable view.
    /// </summary>
    internal CallLoggerForConcurrentTemporaryRepositoryWithCommonDataProvider(Object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentTemporaryRepositoryWithCommonDataProvider)__value;
        __item1 = (IDisposable)__value;
    }

    private readonly IConcurrentTemporaryRepositoryWithCommonDataProvider __item0;
    private readonly IDisposable __item1;
    private readonly ILogger _logger;
}

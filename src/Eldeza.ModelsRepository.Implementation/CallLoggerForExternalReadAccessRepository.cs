/*
 * Wraps an object implementing IDisposable, IExternalReadAccessRepository and IExternalRepository,
 * and forwards ReadConnection and Dispose. Each call logs the call, its result and the elapsed
 * milliseconds at Debug, and any exception at Warning before rethrowing it. The constructor casts
 * one object to all three interfaces, so it throws if any one of them is missing.
 */
using Eldeza.Interceptors;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ModelsRepository.Implementation;

[InterceptorProxyClassAttribute]
[DebuggerStepThrough]
internal sealed class CallLoggerForExternalReadAccessRepository : IExternalReadAccessRepository, IExternalRepository, IDisposable
{

    #region Implementation of interface "Eldeza.ModelsRepository.IExternalReadAccessRepository"

    /// <summary>
    /// Forwards through the IExternalReadAccessRepository view. The returned connection is not
    /// wrapped, so calls made on it are not logged.
    /// </summary>
    public IRepositoryReadConnection ReadConnection()
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ExternalReadAccessRepository.ReadConnection";

        var sb = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item1.ReadConnection();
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

    #endregion

    public void Dispose()
    {
        const string methodName = "Eldeza.ModelsRepository.Implementation.ExternalReadAccessRepository.Dispose";

        var sb = new StringBuilder();

        _logger.Debug("{MethodName} is called {Arguments}", methodName,sb.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.Dispose();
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
    /// The fields follow a different order from the declared interfaces: __item0 is the disposable
    /// view, __item1 the read access view, and __item2 the external repository view.
    /// </summary>
    internal CallLoggerForExternalReadAccessRepository(Object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IDisposable)__value;
        __item1 = (IExternalReadAccessRepository)__value;
        __item2 = (IExternalRepository)__value;
    }

    private readonly IDisposable __item0;
    private readonly IExternalReadAccessRepository __item1;
    private readonly IExternalRepository __item2;
    private readonly ILogger _logger;
}

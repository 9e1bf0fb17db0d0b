/*
 * Logs each call to the wrapped IConcurrentFamilyOwnerDataProvider's GetOwnerData. It logs the
 * family and read access at debug level before forwarding. Afterwards it logs either the result
 * and the milliseconds the inner call took, or a warning with the exception before rethrowing it.
 * A null result is logged and returned as is.
 */
using System;
using System.Diagnostics;
using System.Text;

using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Family;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyOwnerDataProvider : IConcurrentFamilyOwnerDataProvider
{
    private readonly IConcurrentFamilyOwnerDataProvider __item0;

    private readonly ILogger _logger;

    /// <summary>
    /// Rejects a null inner provider or logger up front.
    /// </summary>
    internal CallLoggerForConcurrentFamilyOwnerDataProvider(IConcurrentFamilyOwnerDataProvider __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);

        this._logger = logger;

        this.__item0 = __value;
    }

    public FamilyOwnerDataWithKind? GetOwnerData(IReadOnlyFamily family, IRepositoryReadAccess readAccess)
    {
        const string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Family.ConcurrentFamilyOwnerDataProvider.GetOwnerData";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Families.IReadOnlyFamily family = {family} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // Only the forwarded call is timed; the entry log is written before the stopwatch starts.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = this.__item0.GetOwnerData(family, readAccess);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // The exception is rethrown unchanged after the warning, with its original stack
            // trace.
            throw;
        }
    }
}

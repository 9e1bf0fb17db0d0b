/*
 * Wraps an instance field data provider and logs each call: the method name and arguments before
 * it, the result and elapsed milliseconds after it, and any exception as a warning. Both public
 * methods format their arguments into one string and hand LogCall a lambda over the inner
 * provider. LogCall times and logs that call, and results and exceptions from the inner provider
 * pass through unchanged.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Interceptors;
using System.Diagnostics;
using Prisarix.Common.Logging;
using Eldeza.Collaboration.Merge.Data.ValueField;
using Eldeza.ModelsRepository.Connection;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Collaboration.Merge.Data.Providers.InstanceField;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentInstanceFieldDataProvider : IConcurrentInstanceFieldDataProvider
{
    /// <summary>
    /// This prefix for logged method names names the wrapped provider type, not this wrapper.
    /// </summary>
    private const string ProviderName = "Eldeza.Collaboration.Merge.Data.Providers.InstanceField.ConcurrentInstanceFieldDataProvider";

    private readonly IConcurrentInstanceFieldDataProvider _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentInstanceFieldDataProvider(IConcurrentInstanceFieldDataProvider inner, ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(inner);
        ArgumentNullException.ThrowIfNull(logger);

        _logger = logger;
        _inner = inner;
    }

    public InstanceFieldData GetInstanceFieldData(InstanceFieldId fieldId, IMergeRepositoryReadAccess readAccess)
    {
        // Interpolation writes each value in its ToString form, as one name-and-value pair per
        // parameter.
        var arguments =
            $"Eldeza.ModelsRepository.DataProvider.InstanceFieldId fieldId = {fieldId} " +
            $"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ";

        return LogCall(
            ProviderName + ".GetInstanceFieldData",
            arguments,
            () => _inner.GetInstanceFieldData(fieldId, readAccess));
    }

    public InstanceValueData GetInstanceValueData(
        InstanceFieldId fieldId,
        IMergeRepositoryReadAccess readAccess,
        TypedObject typedValue)
    {
        var arguments =
            $"Eldeza.ModelsRepository.DataProvider.InstanceFieldId fieldId = {fieldId} " +
            $"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} " +
            $"Eldeza.CommonValueObjects.TypedObject typedValue = {typedValue} ";

        return LogCall(
            ProviderName + ".GetInstanceValueData",
            arguments,
            () => _inner.GetInstanceValueData(fieldId, readAccess, typedValue));
    }

    private T LogCall<T>(string methodName, string arguments, Func<T> call)
    {
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
        // Timing starts after the first log line, so the elapsed time covers only the inner call.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = call();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the same exception with its original stack trace, so callers
            // still see the inner provider's failure.
            throw;
        }
    }
}

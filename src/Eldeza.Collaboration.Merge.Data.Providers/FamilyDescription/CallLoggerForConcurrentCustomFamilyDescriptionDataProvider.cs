/*
 * Logs every call to an IConcurrentCustomFamilyDescriptionDataProvider while delegating unchanged
 * to the wrapped instance. Both GetData overloads, by description object and by model id with read
 * access, format their arguments and pass a closure over the inner call to LogCall. LogCall writes
 * an entry log, times the call, and logs either the result with elapsed milliseconds or a warning
 * before rethrowing.
 */
using System.Diagnostics;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCustomFamilyDescriptionDataProvider : IConcurrentCustomFamilyDescriptionDataProvider
{
    private const string MethodName = "Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription.ConcurrentCustomFamilyDescriptionDataProvider.GetData";

    private readonly IConcurrentCustomFamilyDescriptionDataProvider _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentCustomFamilyDescriptionDataProvider(
            IConcurrentCustomFamilyDescriptionDataProvider inner,
            ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(inner);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _inner = inner;
    }

    public ICustomFamilyDescriptionData GetData(IReadOnlyCustomFamilyDescription familyDescription)
    {
        var arguments =
            $"Eldeza.ModelsRepository.Families.IReadOnlyCustomFamilyDescription familyDescription = {familyDescription} ";
        return LogCall(arguments, () => _inner.GetData(familyDescription));
    }

    public ICustomFamilyDescriptionData GetData(
            ModelId modelId,
            IRepositoryReadAccess readAccess)
    {
        var arguments =
            $"Eldeza.ModelsRepository.DataProvider.ModelId modelId = {modelId} " +
            $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ";
        // When the inner instance is ConcurrentCustomFamilyDescriptionDataProvider, its model-id
        // overload calls its own description overload directly, so that nested call produces no
        // second log entry.
        return LogCall(arguments, () => _inner.GetData(modelId, readAccess));
    }

    /// <summary>
    /// The closure runs only after the entry log and stopwatch start. Any exception is logged as a
    /// warning and rethrown with its original stack trace.
    /// </summary>
    private TResult LogCall<TResult>(string arguments, Func<TResult> call)
    {
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = call();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}

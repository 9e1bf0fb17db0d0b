/*
 * Logs every call to an IConcurrentPredefinedFamilyDataProvider while delegating unchanged to the
 * wrapped instance. Each of the three GetData overloads (by family object, by RepositoryObjectId,
 * by FamilyId) formats its arguments into one string. It then hands LogCall a closure over the
 * matching inner call. LogCall writes the entry, times the call, and either logs the result with
 * elapsed milliseconds or logs a warning and rethrows. All overloads share the one MethodName, so
 * only the argument text shows which overload ran.
 */
using System.Diagnostics;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Family;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPredefinedFamilyDataProvider : IConcurrentPredefinedFamilyDataProvider
{
    private const string MethodName = "Eldeza.Collaboration.Merge.Data.Providers.Family.ConcurrentPredefinedFamilyDataProvider.GetData";

    private readonly IConcurrentPredefinedFamilyDataProvider _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentPredefinedFamilyDataProvider(
            IConcurrentPredefinedFamilyDataProvider inner,
            ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(inner);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _inner = inner;
    }

    public IPredefinedFamilyData GetData(
            IReadOnlyPredefinedFamily family,
            ModelsRepository.Connection.IRepositoryReadAccess readAccess)
    {
        var arguments =
            $"Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily family = {family} " +
            $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ";
        return LogCall(arguments, () => _inner.GetData(family, readAccess));
    }

    public IPredefinedFamilyData GetData(
            ModelsRepository.DataProvider.RepositoryObjectId familyId,
            ModelsRepository.Connection.IRepositoryReadAccess readAccess)
    {
        var arguments =
            $"Eldeza.ModelsRepository.DataProvider.RepositoryObjectId familyId = {familyId} " +
            $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ";
        return LogCall(arguments, () => _inner.GetData(familyId, readAccess));
    }

    public IPredefinedFamilyData GetData(
            ModelsRepository.DataProvider.FamilyId familyId,
            ModelsRepository.Connection.IRepositoryReadAccess readAccess)
    {
        var arguments =
            $"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} " +
            $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ";
        return LogCall(arguments, () => _inner.GetData(familyId, readAccess));
    }

    /// <summary>
    /// Generic over the result so all overloads share one logging path; the closure defers the
    /// inner call until after the entry log is written.
    /// </summary>
    private TResult LogCall<TResult>(string arguments, Func<TResult> call)
    {
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = call();
            // Stopped before the result is logged so the elapsed time covers only the inner call.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // A bare throw keeps the original stack trace, so callers see the inner provider's
            // exception as if there were no wrapper.
            throw;
        }
    }
}

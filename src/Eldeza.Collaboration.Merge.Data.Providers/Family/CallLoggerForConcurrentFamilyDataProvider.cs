/*
 * Decorates an IConcurrentFamilyDataProvider with call logging for its three GetData overloads,
 * keyed by a RepositoryObjectId, a FamilyId or an IReadOnlyFamily. Each overload writes an entry
 * line at debug level listing its arguments. It then forwards the call unchanged to the wrapped
 * provider and logs the returned IFamilyData together with the milliseconds the inner call took.
 * If the inner call throws, the exception is logged as a warning and rethrown, so callers see the
 * same result or failure as without the wrapper.
 */
using System;
using System.Diagnostics;
using System.Text;

using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Family;

/// <summary>
/// Because of DebuggerStepThrough the debugger steps over these methods and lands in the wrapped
/// provider.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyDataProvider : IConcurrentFamilyDataProvider
{
    /// <summary>
    /// Inner provider; this class never changes arguments or results on their way to and from it.
    /// </summary>
    private readonly IConcurrentFamilyDataProvider __item0;

    private readonly ILogger _logger;

    /// <summary>
    /// A null for either argument fails here rather than on the first logged call.
    /// </summary>
    internal CallLoggerForConcurrentFamilyDataProvider(IConcurrentFamilyDataProvider __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);

        this._logger = logger;

        this.__item0 = __value;
    }

    public IFamilyData GetData(RepositoryObjectId familyId, IRepositoryReadAccess readAccess)
    {
        // This name is shared by all overloads here, so only the argument text shows which one
        // ran.
        const string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Family.ConcurrentFamilyDataProvider.GetData";

        // The entry text lists each parameter as its full type name, its name and its ToString
        // value, each followed by a trailing space.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.RepositoryObjectId familyId = {familyId} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // Timing starts after the entry line is written, so the cost of logging is not counted.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = this.__item0.GetData(familyId, readAccess);
            stopwatch.Stop();
            // The result is passed as a template value, so the logger decides how it is rendered.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Rethrowing with a bare throw keeps the original stack trace intact.
            throw;
        }
    }

    public IFamilyData GetData(FamilyId familyId, IRepositoryReadAccess readAccess)
    {
        const string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Family.ConcurrentFamilyDataProvider.GetData";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = this.__item0.GetData(familyId, readAccess);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public IFamilyData GetData(IReadOnlyFamily family, IRepositoryReadAccess readAccess)
    {
        const string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Family.ConcurrentFamilyDataProvider.GetData";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Families.IReadOnlyFamily family = {family} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = this.__item0.GetData(family, readAccess);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}

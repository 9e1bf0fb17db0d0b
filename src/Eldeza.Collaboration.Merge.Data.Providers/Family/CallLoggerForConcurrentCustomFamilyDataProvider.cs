/*
 * Wraps an IConcurrentCustomFamilyDataProvider so that every GetData overload logs its call, its
 * result and its duration, then hands back exactly what the wrapped provider returned. Each
 * overload follows the same order. It writes a debug entry with the arguments, times only the
 * forwarded call, and logs the result with the elapsed milliseconds. On an exception it logs a
 * warning and rethrows the exception unchanged. The wrapper holds no state besides the inner
 * provider and the logger, and adds no caching or checks of its own.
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
/// DebuggerStepThrough makes the debugger step over these members, so stepping into a call lands in
/// the wrapped provider instead.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCustomFamilyDataProvider : IConcurrentCustomFamilyDataProvider
{
    /// <summary>
    /// The provider every call is forwarded to; results and exceptions come from it alone.
    /// </summary>
    private readonly IConcurrentCustomFamilyDataProvider __item0;

    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are checked for null here, so the methods below can use the fields without
    /// further checks.
    /// </summary>
    internal CallLoggerForConcurrentCustomFamilyDataProvider(IConcurrentCustomFamilyDataProvider __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);

        this._logger = logger;

        this.__item0 = __value;
    }

    public ICustomFamilyData GetData(IReadOnlyCustomFamily family, IRepositoryReadAccess readAccess)
    {
        // All three overloads log under this same name, so the argument text in the entry line is
        // what tells them apart.
        const string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Family.ConcurrentCustomFamilyDataProvider.GetData";

        var arguments = new StringBuilder();
        // Arguments are rendered through string interpolation, which uses each object's ToString;
        // a null argument appears as empty text after the equals sign.
        arguments.Append($"Eldeza.ModelsRepository.Families.IReadOnlyCustomFamily family = {family} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // The stopwatch starts after the entry log is written, so the reported time covers only
        // the inner call.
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
            // A bare throw keeps the original stack trace; no elapsed time is logged on this path.
            throw;
        }
    }

    public ICustomFamilyData GetData(RepositoryObjectId familyId, IRepositoryReadAccess readAccess)
    {
        const string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Family.ConcurrentCustomFamilyDataProvider.GetData";

        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.RepositoryObjectId familyId = {familyId} ");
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

    public ICustomFamilyData GetData(FamilyId familyId, IRepositoryReadAccess readAccess)
    {
        const string methodName = "Eldeza.Collaboration.Merge.Data.Providers.Family.ConcurrentCustomFamilyDataProvider.GetData";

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
}

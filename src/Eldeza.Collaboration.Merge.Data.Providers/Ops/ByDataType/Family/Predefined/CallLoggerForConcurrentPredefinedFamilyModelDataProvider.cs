/*
 * Wraps one IConcurrentPredefinedFamilyModelDataProvider and passes GetData through to it
 * unchanged. It logs the call and its arguments at Debug level before the call, and the result and
 * elapsed milliseconds after it. If the wrapped call throws, the exception is logged as a Warning
 * and rethrown, so callers get the same value or exception the wrapped provider gives.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined;

/// <summary>
/// Keeps the debugger from stopping inside these pass-through members when stepping.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPredefinedFamilyModelDataProvider : IConcurrentPredefinedFamilyModelDataProvider
{
    private readonly IConcurrentPredefinedFamilyModelDataProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentPredefinedFamilyModelDataProvider(IConcurrentPredefinedFamilyModelDataProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;

        __item0 = __value;
    }

    public IRepositoryRootObjectData GetData(RepositoryObjectId familyId, IMergeRepositoryReadAccess readAccess)
    {
        // The logged name has no CallLoggerFor prefix, so log entries read as calls on
        // ConcurrentPredefinedFamilyModelDataProvider.
        string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ByDataType.Family.Predefined.ConcurrentPredefinedFamilyModelDataProvider.GetData";

        StringBuilder __arguments = new StringBuilder();

        __arguments.Append($"Eldeza.ModelsRepository.DataProvider.RepositoryObjectId familyId = {familyId} ");

        __arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

        // Timing starts after the argument text is logged, so only the wrapped call is measured; a
        // call under one millisecond logs 0.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var returnValue = __item0.GetData(familyId, readAccess);

            stopwatch.Stop();

            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);

            throw;
        }
    }
}

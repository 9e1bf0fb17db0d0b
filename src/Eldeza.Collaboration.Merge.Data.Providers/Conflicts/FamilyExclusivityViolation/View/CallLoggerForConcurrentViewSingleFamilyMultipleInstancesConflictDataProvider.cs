/*
 * Adds call logging around a view single-family-multiple-instances conflict data provider. Each
 * GetData call logs its arguments and forwards them unchanged to the wrapped provider under a
 * stopwatch. It then logs either the returned data with the elapsed milliseconds, or the thrown
 * exception. The exception is rethrown, so the caller sees success or failure just as it would
 * without the wrapper.
 */
using System.Diagnostics;
using System.Text;

using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

using Exception=System.Exception;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.View;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentViewSingleFamilyMultipleInstancesConflictDataProvider :
    IConcurrentSpecificMergeConflictDataProvider<ViewSingleFamilyMultipleInstancesConflict, ViewSingleFamilyMultipleInstancesConflictData>
{
    /// <summary>
    /// Both item fields refer to the single wrapped object; calls go through the generic one.
    /// </summary>
    private readonly IConcurrentSpecificMergeConflictDataProvider _item0;
    private readonly IConcurrentSpecificMergeConflictDataProvider<ViewSingleFamilyMultipleInstancesConflict, ViewSingleFamilyMultipleInstancesConflictData> _item1;
    private readonly ILogger _logger;

    /// <summary>
    /// The null checks precede the casts; a wrapped object that does not implement both interfaces
    /// throws InvalidCastException here.
    /// </summary>
    internal CallLoggerForConcurrentViewSingleFamilyMultipleInstancesConflictDataProvider(
        object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        _item0 = (IConcurrentSpecificMergeConflictDataProvider)
            __value;
        _item1 =
            (IConcurrentSpecificMergeConflictDataProvider<ViewSingleFamilyMultipleInstancesConflict, ViewSingleFamilyMultipleInstancesConflictData>)
                __value;
    }
    
    public ViewSingleFamilyMultipleInstancesConflictData
        GetData(IMergeRepositoryReadAccess readAccess, ViewSingleFamilyMultipleInstancesConflict conflict)
    {
        const string methodName = @"Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.View.ConcurrentViewSingleFamilyMultipleInstancesConflictDataProvider.GetData";
        // Built on every call before anything is logged. Each value is rendered with its ToString,
        // a null one as empty text, and a trailing space follows each name-value pair.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View.ViewSingleFamilyMultipleInstancesConflict conflict = {conflict} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            methodName,
            arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = this._item1.GetData(readAccess, conflict);

            // Stopped right after the call returns, so time spent writing the result log is not
            // counted in the whole milliseconds reported.
            stopwatch.Stop();

            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                result,
                stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch(Exception exception)
        {
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                methodName,
                exception);

            // Rethrowing without a variable keeps the wrapped provider's stack trace intact.
            throw;
        }
    }
}

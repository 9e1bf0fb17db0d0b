/*
 * Wraps another provider of product create-create family conflict data and logs every GetData call
 * made through it. The arguments are logged at debug level, then the call is forwarded to the
 * wrapped object and timed. On success the result and elapsed milliseconds are logged at debug
 * level. On failure the exception is logged at warning level and rethrown, so the caller sees
 * exactly what the wrapped provider produced.
 */
using System.Diagnostics;
using System.Text;

using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

using Exception=System.Exception;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.Product;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductLocalVsOtherFamilyCreateCreateConflictDataProvider :
    IConcurrentSpecificMergeConflictDataProvider<ProductLocalVsOtherFamilyCreateCreateConflict, ProductLocalVsOtherFamilyCreateCreateConflictData>
{
    /// <summary>
    /// Both item fields hold the same wrapped object, seen through the non-generic and the generic
    /// provider interface.
    /// </summary>
    private readonly IConcurrentSpecificMergeConflictDataProvider _item0;
    private readonly IConcurrentSpecificMergeConflictDataProvider<ProductLocalVsOtherFamilyCreateCreateConflict, ProductLocalVsOtherFamilyCreateCreateConflictData> _item1;
    private readonly ILogger _logger;

    /// <summary>
    /// The null checks run before the casts. A non-null object that lacks either interface makes
    /// the explicit cast throw InvalidCastException, so a wrong target fails here rather than on
    /// the first call.
    /// </summary>
    internal CallLoggerForConcurrentProductLocalVsOtherFamilyCreateCreateConflictDataProvider(
        object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        _item0 = (IConcurrentSpecificMergeConflictDataProvider)
            __value;
        _item1 =
            (IConcurrentSpecificMergeConflictDataProvider<ProductLocalVsOtherFamilyCreateCreateConflict, ProductLocalVsOtherFamilyCreateCreateConflictData>)
                __value;
    }
    
    public ProductLocalVsOtherFamilyCreateCreateConflictData
        GetData(IMergeRepositoryReadAccess readAccess, ProductLocalVsOtherFamilyCreateCreateConflict conflict)
    {
        // The logged name is the wrapped provider's method, not this class's, so log lines read as
        // coming from that provider.
        const string methodName = @"Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.Product.ConcurrentProductLocalVsOtherFamilyCreateCreateConflictDataProvider.GetData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.Product.ProductLocalVsOtherFamilyCreateCreateConflict conflict = {conflict} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            methodName,
            arguments.ToString());

        // Started after the entry log, so the logged time covers only the forwarded call.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = this._item1.GetData(readAccess, conflict);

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

            // A bare throw keeps the original stack trace, so callers see the wrapped provider's
            // exception as it was raised.
            throw;
        }
    }
}

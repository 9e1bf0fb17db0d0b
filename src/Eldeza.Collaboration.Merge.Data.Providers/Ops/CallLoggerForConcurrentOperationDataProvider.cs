/*
 * Decorates an IConcurrentOperationDataProvider with call logging. GetData logs its arguments at
 * debug level and forwards them unchanged to the wrapped provider. It then logs the result and
 * elapsed milliseconds at debug level, or logs any exception at warning level and rethrows it. The
 * wrapped provider does all the real work.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data.Operations;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;

#pragma warning disable 618

namespace Eldeza.Collaboration.Merge.Data.Providers.Ops;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentOperationDataProvider : IConcurrentOperationDataProvider
{
    #region Public constructors

    internal CallLoggerForConcurrentOperationDataProvider( IConcurrentOperationDataProvider __value, ILogger logger )
    {
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );

        _logger = logger;
        __item0 = __value;
    }
    #endregion
    #region Public methods

    public IOperationData GetData( Operation operation, IMergeRepositoryReadAccess readAccess )
    {
        // The logged name is ConcurrentOperationDataProvider.GetData rather than this proxy's own
        // name, so log lines read as if that class wrote them.
        const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.Ops.ConcurrentOperationDataProvider.GetData";

        // Each argument is rendered as its type name, parameter name and ToString value followed
        // by a space, giving one string for the {Arguments} placeholder.
        var __debugStringBuilder = new StringBuilder();
        __debugStringBuilder.Append( $"Eldeza.Collaboration.Core.Operations.Operation {nameof(operation)} = {operation}" )
                            .Append( " " );
        __debugStringBuilder.Append( $"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess {nameof(readAccess)} = {readAccess}" )
                            .Append( " " );
        _logger.Debug( "{MethodName} is called {Arguments}", __methodName, __debugStringBuilder.ToString() );

        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetData( operation, readAccess );
            // The stopwatch is stopped before logging, so the reported time covers only the
            // wrapped call; on the exception path no time is logged.
            __stopwatch.Stop();
            _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds );
            return __result;
        }

        catch ( Exception ex )
        {
            _logger.Warning( "{MethodName} throws {@Exception}", __methodName, ex );
            // A bare throw rethrows the original exception with its stack trace intact.
            throw;
        }
    }
    #endregion
    #region Private fields

    private readonly ILogger _logger;
    #endregion

    private readonly IConcurrentOperationDataProvider __item0;
}

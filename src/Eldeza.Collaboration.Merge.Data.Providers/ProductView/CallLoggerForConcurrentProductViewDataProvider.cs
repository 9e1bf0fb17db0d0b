/*
 * Logging proxy for the product view data provider. Both GetData overloads log their arguments at
 * debug level and forward them unchanged to the wrapped provider. They then log the result with
 * elapsed milliseconds, or log the exception at warning level and rethrow it.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Collaboration.Merge.Data.Providers.Product;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Logging;

#pragma warning disable 618

namespace Eldeza.Collaboration.Merge.Data.Providers.ProductView;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductViewDataProvider : IConcurrentProductViewDataProvider
{
    #region Public constructors

    internal CallLoggerForConcurrentProductViewDataProvider( IConcurrentProductViewDataProvider __value, ILogger logger )
    {
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );

        _logger = logger;
        __item0 = __value;
    }
    #endregion
    #region Public methods

    public IProductViewData GetData( IReadOnlyProductView view, IRepositoryReadAccess readAccess )
    {
        // Both overloads log the ConcurrentProductViewDataProvider.GetData name, so only the
        // argument string shows which overload ran. Calls the inner provider makes on itself are
        // not logged, since they do not pass through this proxy.
        const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.ProductView.ConcurrentProductViewDataProvider.GetData";

        // Arguments are formatted with their ToString output. A null argument appears as an empty
        // value in the string and is still forwarded unchanged.
        var __debugStringBuilder = new StringBuilder();
        __debugStringBuilder.Append( $"Eldeza.ModelsRepository.Views.IReadOnlyProductView {nameof(view)} = {view}" )
                            .Append( " " );
        __debugStringBuilder.Append( $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess {nameof(readAccess)} = {readAccess}" )
                            .Append( " " );
        _logger.Debug( "{MethodName} is called {Arguments}", __methodName, __debugStringBuilder.ToString() );

        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetData( view, readAccess );
            // The stopwatch is stopped before logging, so the time covers only the inner call.
            __stopwatch.Stop();
            _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds );
            return __result;
        }

        catch ( Exception ex )
        {
            _logger.Warning( "{MethodName} throws {@Exception}", __methodName, ex );
            // A bare throw lets callers see the original exception and stack trace.
            throw;
        }
    }

    public IProductViewData GetData( RepositoryObjectId viewId, IRepositoryReadAccess readAccess )
    {
        const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.ProductView.ConcurrentProductViewDataProvider.GetData";

        var __debugStringBuilder = new StringBuilder();
        __debugStringBuilder.Append( $"Eldeza.ModelsRepository.DataProvider.RepositoryObjectId {nameof(viewId)} = {viewId}" )
                            .Append( " " );
        __debugStringBuilder.Append( $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess {nameof(readAccess)} = {readAccess}" )
                            .Append( " " );
        _logger.Debug( "{MethodName} is called {Arguments}", __methodName, __debugStringBuilder.ToString() );

        var __stopwatch = Stopwatch.StartNew();
        try
        {
            // Same sequence as the view overload, forwarding the id unchanged.
            var __result = __item0.GetData( viewId, readAccess );
            __stopwatch.Stop();
            _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds );
            return __result;
        }

        catch ( Exception ex )
        {
            _logger.Warning( "{MethodName} throws {@Exception}", __methodName, ex );
            throw;
        }
    }
    #endregion
    #region Private fields

    private readonly ILogger _logger;
    #endregion

    /// <summary>
    /// The wrapped provider; every call on this proxy ends in exactly one call on it.
    /// </summary>
    private readonly IConcurrentProductViewDataProvider __item0;
}

/*
 * Logging proxy for the product instance data provider. It forwards both public GetData overloads
 * and GetDataInternal to one wrapped object, logging each call's arguments and its result with
 * elapsed milliseconds at debug level. Any exception is logged at warning level and rethrown. The
 * wrapped object is reached through two interfaces: the public one for GetData and the internal
 * one for GetDataInternal. Calls the wrapped object makes on itself go straight to it and are not
 * logged here.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;

#pragma warning disable 618

namespace Eldeza.Collaboration.Merge.Data.Providers.ProductInstance;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class
    CallLoggerForConcurrentProductInstanceDataProvider : IConcurrentProductInstanceDataProviderInternal, IConcurrentProductInstanceDataProvider
{
    #region Public constructors

    /// <summary>
    /// __value is typed Object because it must implement both interfaces. Both casts run here, so
    /// an object lacking either interface fails at construction with InvalidCastException rather
    /// than on first use.
    /// </summary>
    internal CallLoggerForConcurrentProductInstanceDataProvider( Object __value, ILogger logger )
    {
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );

        _logger = logger;
        __item0 = ( IConcurrentProductInstanceDataProvider )__value;
        __item1 = ( IConcurrentProductInstanceDataProviderInternal )__value;
    }
    #endregion
    #region Public methods

    public IProductInstanceData GetData( IReadOnlyProductInstance instance, IRepositoryReadAccess readAccess )
    {
        // Both GetData overloads log the same method name, so only the argument string, which
        // starts with each parameter's type, tells them apart in the log.
        const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.ProductInstance.ConcurrentProductInstanceDataProvider.GetData";

        var __debugStringBuilder = new StringBuilder();
        __debugStringBuilder.Append( $"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance {nameof(instance)} = {instance}" )
                            .Append( " " );
        __debugStringBuilder.Append( $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess {nameof(readAccess)} = {readAccess}" )
                            .Append( " " );
        _logger.Debug( "{MethodName} is called {Arguments}", __methodName, __debugStringBuilder.ToString() );

        var __stopwatch = Stopwatch.StartNew();
        try
        {
            // Delegates through __item0, the public interface view of the wrapped object.
            var __result = __item0.GetData( instance, readAccess );
            // Elapsed time covers only the wrapped call; the failure path logs no time.
            __stopwatch.Stop();
            _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds );
            return __result;
        }

        catch ( Exception ex )
        {
            _logger.Warning( "{MethodName} throws {@Exception}", __methodName, ex );
            // A bare throw keeps the original stack trace for the caller.
            throw;
        }
    }

    public IProductInstanceData GetData( RepositoryObjectId objectId, IRepositoryReadAccess readAccess )
    {
        const string __methodName = "Eldeza.Collaboration.Merge.Data.Providers.ProductInstance.ConcurrentProductInstanceDataProvider.GetData";

        var __debugStringBuilder = new StringBuilder();
        __debugStringBuilder.Append( $"Eldeza.ModelsRepository.DataProvider.RepositoryObjectId {nameof(objectId)} = {objectId}" )
                            .Append( " " );
        __debugStringBuilder.Append( $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess {nameof(readAccess)} = {readAccess}" )
                            .Append( " " );
        _logger.Debug( "{MethodName} is called {Arguments}", __methodName, __debugStringBuilder.ToString() );

        var __stopwatch = Stopwatch.StartNew();
        try
        {
            // Same sequence as the instance overload; only the first argument and its logged type
            // differ.
            var __result = __item0.GetData( objectId, readAccess );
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

    /// <summary>
    /// Logs under the GetDataInternal name and forwards through __item1, the internal interface
    /// view of the same object.
    /// </summary>
    public IProductInstanceData GetDataInternal( IReadOnlyProductInstance instance, OneOfProductInstanceCompositionsData outerComposition )
    {
        const string __methodName =
            "Eldeza.Collaboration.Merge.Data.Providers.ProductInstance.ConcurrentProductInstanceDataProvider.GetDataInternal";

        var __debugStringBuilder = new StringBuilder();
        __debugStringBuilder.Append( $"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance {nameof(instance)} = {instance}" )
                            .Append( " " );
        // outerComposition is rendered through interpolation like the other arguments; this proxy
        // does not check whether it is initialized.
        __debugStringBuilder.Append( $"Eldeza.Collaboration.Merge.Data.Objects.OneOfProductInstanceCompositionsData {nameof(outerComposition)} = {outerComposition}" )
                            .Append( " " );
        _logger.Debug( "{MethodName} is called {Arguments}", __methodName, __debugStringBuilder.ToString() );

        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item1.GetDataInternal( instance, outerComposition );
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
    /// __item0 and __item1 hold the same instance under two interface types, both set from the
    /// single constructor argument.
    /// </summary>
    private readonly IConcurrentProductInstanceDataProvider __item0;
    private readonly IConcurrentProductInstanceDataProviderInternal __item1;
}

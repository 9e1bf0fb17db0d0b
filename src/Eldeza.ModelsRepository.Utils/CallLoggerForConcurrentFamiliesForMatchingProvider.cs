/*
 * Wraps an IConcurrentFamiliesForMatchingProvider and forwards both Provide overloads to it
 * unchanged, logging around each call. Before delegating, each call writes a Debug entry with its
 * arguments. After the call it writes a Debug entry with the result and the elapsed milliseconds,
 * or, if the call throws, a Warning with the exception before rethrowing it. Both overloads share
 * the wrapped provider and the logger, which are fixed at construction; the wrapper keeps no other
 * state.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Utils;

#pragma warning disable IDE0009
#pragma warning disable CS1591
#pragma warning disable CS1573
#pragma warning disable CS1572

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamiliesForMatchingProvider : IConcurrentFamiliesForMatchingProvider
{
    private readonly IConcurrentFamiliesForMatchingProvider _decorated;
    private readonly ILogger _logger;

    /// <summary>
    /// Both dependencies are required, and a null for either throws before any field is set, so an
    /// instance never holds a null provider or logger.
    /// </summary>
    internal CallLoggerForConcurrentFamiliesForMatchingProvider(
        IConcurrentFamiliesForMatchingProvider __value,
        ILogger logger
    )
    {
        Guard.ThrowIf.Argument.IsNull( __value );
        Guard.ThrowIf.Argument.IsNull( logger );
        _logger = logger;
        _decorated = __value;
    }

    public IFamiliesForMatching Provide( IReadOnlyProduct product )
    {
        // Both overloads log under this same fixed name, so their entries are told apart only by
        // the argument text that follows it.
        const string methodName = "Eldeza.ModelsRepository.Utils.ConcurrentFamiliesForMatchingProvider.Provide";
        var arguments = new StringBuilder();
        // Interpolation renders the product through its ToString, and a null product renders as
        // empty text rather than throwing.
        arguments.Append( $"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _decorated.Provide( product );
            stopwatch.Stop();
            _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds );
            return result;
        }
        catch ( Exception exception )
        {
            // Elapsed time is reported only for successful calls. On failure the exception is
            // logged with structured destructuring and then rethrown with throw, which keeps the
            // original stack trace.
            _logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
            throw;
        }
    }

    public IFamiliesForMatching Provide( IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance )
    {
        const string methodName = "Eldeza.ModelsRepository.Utils.ConcurrentFamiliesForMatchingProvider.Provide";
        var arguments = new StringBuilder();
        arguments.Append( $"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} " );
        arguments.Append(
            $"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} " );
        _logger.Debug( "{MethodName} is called {Arguments}", methodName, arguments.ToString() );
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = _decorated.Provide( readAccess, productInstance );
            stopwatch.Stop();
            _logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result,
                stopwatch.ElapsedMilliseconds );
            return result;
        }
        catch ( Exception exception )
        {
            _logger.Warning( "{MethodName} throws {@Exception}", methodName, exception );
            throw;
        }
    }
}

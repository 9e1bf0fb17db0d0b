/*
 * Wraps an IConcurrentProductDeprecator so that each call is logged on entry, timed, forwarded to
 * the wrapped deprecator and logged again on exit. Exceptions from the wrapped call are logged as
 * warnings and rethrown, so results and failures reach the caller unchanged. The query method logs
 * its returned set. The void deprecation method logs only the elapsed time.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.Products;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductDeprecator : IConcurrentProductDeprecator
{
    private readonly IConcurrentProductDeprecator _decorated;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentProductDeprecator(IConcurrentProductDeprecator decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _decorated = decorated;
    }

    /// <summary>
    /// The returned ConstantSet is logged through whatever text the logger renders for it and then
    /// returned as the same reference the wrapped deprecator produced.
    /// </summary>
    public ConstantSet<ProductId> GetBlockingProducts(IReadOnlyProduct product, IRepositoryReadAccess repositoryAccess)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.Products.ConcurrentProductDeprecator.GetBlockingProducts";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess repositoryAccess = {repositoryAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            ConstantSet<ProductId> result = _decorated.GetBlockingProducts(product, repositoryAccess);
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

    /// <summary>
    /// Because this method returns nothing, its exit log uses a template without a return value. A
    /// caller can tell completion from failure in the log by whether a returns entry or a throws
    /// warning follows the entry line.
    /// </summary>
    public void DeprecateWithInstances(IProduct product, IRepositoryAccess repositoryAccess)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.Products.ConcurrentProductDeprecator.DeprecateWithInstances";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Products.IProduct product = {product} ");
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryAccess repositoryAccess = {repositoryAccess} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            _decorated.DeprecateWithInstances(product, repositoryAccess);
            stopwatch.Stop();
            // This entry is written only when the wrapped call completes without throwing, so its
            // absence after an entry log marks a failed call.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}

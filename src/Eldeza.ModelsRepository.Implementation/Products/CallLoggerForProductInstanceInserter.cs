/*
 * Logs and times each TryAddProductInstance call made through an IProductInstanceInserter. The
 * three input arguments are formatted into a debug entry before the call is forwarded. The wrapped
 * inserter's bool result is logged with the elapsed milliseconds. Both out values, the new
 * instance and the error description, pass back to the caller unlogged. If the inserter throws,
 * the exception is logged as a warning and rethrown unchanged.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.Products;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForProductInstanceInserter : IProductInstanceInserter
{
    private readonly IProductInstanceInserter _decorated;
    private readonly ILogger _logger;

    internal CallLoggerForProductInstanceInserter(IProductInstanceInserter decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _decorated = decorated;
    }

    /// <summary>
    /// The two out parameters are assigned only by the wrapped inserter. Per the attributes,
    /// productInstance may be null when the result is false, and errorDescription may be null when
    /// it is true, so callers pick which one to read from the bool.
    /// </summary>
    public bool TryAddProductInstance(IProduct destinationProduct, IProduct instantiatedProduct,
        IProductView productView, [MaybeNullWhen(false)] out IProductInstance productInstance,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.Products.ProductInstanceInserter.TryAddProductInstance";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
        arguments.Append($"Eldeza.ModelsRepository.Products.IProduct instantiatedProduct = {instantiatedProduct} ");
        arguments.Append($"Eldeza.ModelsRepository.Views.IProductView productView = {productView} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool result = _decorated.TryAddProductInstance(destinationProduct, instantiatedProduct, productView,
                out productInstance, out errorDescription);
            stopwatch.Stop();
            // The log shows success or failure only as this bool; neither the created instance nor
            // the error text is recorded.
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

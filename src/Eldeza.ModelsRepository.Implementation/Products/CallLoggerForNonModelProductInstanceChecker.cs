/*
 * Adds entry, exit and failure logging around a wrapped IProductInsertionValidator's CanAddProduct
 * check. The destination and new product are formatted into one debug entry before the call. The
 * bool outcome and elapsed milliseconds follow in a second entry. The out error description
 * travels back to the caller without appearing in any log line. A thrown exception is logged at
 * warning level and then rethrown.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.Products;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForNonModelProductInstanceChecker : IProductInsertionValidator
{
    private readonly IProductInsertionValidator _decorated;
    private readonly ILogger _logger;

    internal CallLoggerForNonModelProductInstanceChecker(IProductInsertionValidator decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _decorated = decorated;
    }

    /// <summary>
    /// The out errorDescription comes straight from the wrapped validator; it may be null when the
    /// result is true, and the wrapper neither fills it nor logs it.
    /// </summary>
    public bool CanAddProduct(IReadOnlyProduct destinationProduct, IReadOnlyProduct newProduct,
        [MaybeNullWhen(true)] out string errorDescription)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.Products.NonModelProductInstanceChecker.CanAddProduct";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct destinationProduct = {destinationProduct} ");
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct newProduct = {newProduct} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            bool result = _decorated.CanAddProduct(destinationProduct, newProduct, out errorDescription);
            stopwatch.Stop();
            // The verdict is logged before it is returned, so each successful check leaves a pair
            // of entry and exit lines under the same method name.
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

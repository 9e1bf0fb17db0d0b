/*
 * Logging proxy that forwards companion-product lookups to a wrapped aggregator. It writes a debug
 * entry with the arguments before the call, and another with the result and the elapsed
 * milliseconds after it. A thrown exception is logged as a warning and rethrown unchanged, so
 * callers get the same results as without the proxy.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.ImportToProject;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentImportCompanionProductsAggregator : IConcurrentImportCompanionProductsAggregator
{
    /// <summary>
    /// Implementation that does the real work; the proxy adds only logging around it.
    /// </summary>
    private readonly IConcurrentImportCompanionProductsAggregator _value;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentImportCompanionProductsAggregator(
        IConcurrentImportCompanionProductsAggregator value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _value = value;
    }

    /// <inheritdoc/>
    public IEnumerable<ProductId> GetCompanionProducts(
        IRepositoryReadAccess readAccess,
        IReadOnlyProduct product)
    {
        var memberInfo = new
        {
            MethodName = "Eldeza.ServerUtils.ImportToProject.ConcurrentImportCompanionProductsAggregator.GetCompanionProducts"
        };

        StringBuilder arguments = new();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
        // Arguments are rendered through their ToString, so the entry shows whatever those types
        // print.
        _logger.Debug("{MethodName} is called {Arguments}", memberInfo.MethodName, arguments.ToString());
        Stopwatch sw;
        sw = Stopwatch.StartNew();
        try
        {
            IEnumerable<ProductId> result = _value.GetCompanionProducts(
                readAccess,
                product);
            sw.Stop();
            // If the returned sequence is lazy, the logged value is the sequence object rather
            // than its elements, and enumerating it falls outside the measured time.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberInfo.MethodName, result, sw.ElapsedMilliseconds);
            return result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", memberInfo.MethodName, ex);
            // A bare throw keeps the original stack trace.
            throw;
        }
    }
}

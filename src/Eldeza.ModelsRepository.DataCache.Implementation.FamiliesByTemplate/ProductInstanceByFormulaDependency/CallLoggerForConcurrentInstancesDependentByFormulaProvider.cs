/*
 * Wraps an object that provides instances dependent by formula, so that calls on it are logged.
 * The constructor casts the single wrapped object to each of the four provider interfaces and
 * keeps one reference per interface. Each method shown forwards to the reference for its
 * interface. Each call logs its arguments at debug level and is timed. It then logs either its
 * result with the elapsed milliseconds, or its exception as a warning before rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ProductInstanceByFormulaDependency;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentInstancesDependentByFormulaProvider 
    : IConcurrentInstancesDependentOnProductByFormulaProvider, 
    IConcurrentInstancesDependentByFormulaProvider<ProductId>,
    IConcurrentInstancesDependentOnProductInstanceByFormulaProvider,
    IConcurrentInstancesDependentByFormulaProvider<ProductInstanceId>
{
    /// <summary>
    /// All four fields refer to the same object, seen through different interfaces.
    /// </summary>
    private readonly IConcurrentInstancesDependentByFormulaProvider<ProductId> __item0;
    private readonly IConcurrentInstancesDependentByFormulaProvider<ProductInstanceId> __item1;
    private readonly IConcurrentInstancesDependentOnProductByFormulaProvider __item2;
    private readonly IConcurrentInstancesDependentOnProductInstanceByFormulaProvider __item3;
    private readonly ILogger _logger;

    /// <summary>
    /// Each cast throws InvalidCastException when the object lacks that interface, so a wrapper can
    /// only be built around an object that implements all four.
    /// </summary>
    internal CallLoggerForConcurrentInstancesDependentByFormulaProvider(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = (IConcurrentInstancesDependentByFormulaProvider<ProductId>)__value;
        __item1 = (IConcurrentInstancesDependentByFormulaProvider<ProductInstanceId>)__value;
        __item2 = (IConcurrentInstancesDependentOnProductByFormulaProvider)__value;
        __item3 = (IConcurrentInstancesDependentOnProductInstanceByFormulaProvider)__value;
    }

    /// <summary>
    /// Chosen by overload resolution when the changed dependencies are product ids, and forwarded
    /// through __item0.
    /// </summary>
    public ConstantSet<ProductInstanceId> GetChangedAndDependentProductInstances(
        IRepositoryReadConnection connection, IReadOnlyProduct product, IEnumerable<ProductId> changedDependencies)
    {
        // Both overloads log this same method name, so their log lines differ only in the declared
        // types written into the Arguments text.
        const string method = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ProductInstanceByFormulaDependency.ConcurrentInstancesDependentByFormulaProvider.GetChangedAndDependentProductInstances";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadConnection connection = {connection} ");

        args.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");

        // Interpolation calls the sequence's ToString rather than iterating it, so the wrapper
        // does not walk the dependencies before the wrapped call.
        args.Append($"System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.ProductId> changedDependencies = {changedDependencies} ");

        _logger.Debug("{MethodName} is called {Arguments}", method, args.ToString());
        // The elapsed time covers only the forwarded call, not argument formatting or logging.
        var sw = Stopwatch.StartNew();
        try
        {
            var result = __item0.GetChangedAndDependentProductInstances(connection, product, changedDependencies);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method, result, sw.ElapsedMilliseconds);
            return result;
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", method, ex);
            // The bare throw keeps the original stack trace, and no elapsed time is logged on this
            // path.
            throw;
        }
    }
    
    /// <summary>
    /// Overload for product instance ids, forwarded through __item1. It logs exactly as the
    /// ProductId overload does.
    /// </summary>
    public ConstantSet<ProductInstanceId> GetChangedAndDependentProductInstances(
        IRepositoryReadConnection connection, IReadOnlyProduct product, IEnumerable<ProductInstanceId> changedDependencies)
    {
        const string method = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ProductInstanceByFormulaDependency.ConcurrentInstancesDependentByFormulaProvider.GetChangedAndDependentProductInstances";
        var args = new StringBuilder();
        args.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadConnection connection = {connection} ");

        args.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");

        args.Append($"System.Collections.Generic.IEnumerable<Eldeza.ModelsRepository.DataProvider.ProductInstanceId> changedDependencies = {changedDependencies} ");

        _logger.Debug("{MethodName} is called {Arguments}", method, args.ToString());
        var sw = Stopwatch.StartNew();
        try
        {
            var result = __item1.GetChangedAndDependentProductInstances(connection, product, changedDependencies);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", method, result, sw.ElapsedMilliseconds);
            return result;
        }
        catch(Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", method, ex);
            // The exception is rethrown unchanged after the warning, so callers see the same
            // failure as without the wrapper.
            throw;
        }
    }

}

/*
 * Logging proxy for one object that is both a program product provider and a specific standard
 * product data provider. GetProducts, AddIfContainsFamily and the FamilyFacadeType getter are
 * forwarded to that object. Each call is bracketed by a debug entry with its arguments and one
 * with the result and elapsed milliseconds. Thrown exceptions are logged as warnings and rethrown,
 * leaving caller-visible behavior the same.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.ProgramRepository.Products;

/// <summary>
/// The debugger steps over these members instead of into them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentStandardThirdApprovalStampTemplateProductDataProvider
    : IConcurrentSpecificStandardProductDataProvider, IConcurrentProgramProductProvider
{
    /// <summary>
    /// Both fields refer to the one wrapped object, each typed as one of its two interfaces.
    /// </summary>
    private readonly IConcurrentProgramProductProvider _productProvider;
    private readonly IConcurrentSpecificStandardProductDataProvider _specificProductDataProvider;
    private readonly ILogger _logger;

    /// <summary>
    /// Taking object lets one instance be cast to both interfaces; if it does not implement either
    /// one, the cast throws InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentStandardThirdApprovalStampTemplateProductDataProvider(
        object value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _productProvider = (IConcurrentProgramProductProvider)value;
        _specificProductDataProvider = (IConcurrentSpecificStandardProductDataProvider)value;
    }

    /// <inheritdoc/>
    public ConstantList<IProgramProductData> GetProducts()
    {
        // The logged method name is a constant naming the wrapped class, so it does not change if
        // that method is renamed.
        var memberInfo = new
        {
            MethodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardThirdApprovalStampTemplateProductDataProvider.GetProducts"
        };

        // With no parameters, the arguments string is logged empty.
        StringBuilder arguments = new();
        _logger.Debug("{MethodName} is called {Arguments}", memberInfo.MethodName, arguments.ToString());
        Stopwatch sw;
        sw = Stopwatch.StartNew();
        try
        {
            // Forwarded via the program product provider interface.
            ConstantList<IProgramProductData> result = _productProvider.GetProducts();
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberInfo.MethodName, result, sw.ElapsedMilliseconds);
            return result;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", memberInfo.MethodName, ex);
            throw;
        }
    }

    /// <inheritdoc/>
    public bool AddIfContainsFamily(IReadOnlyProduct product)
    {
        var memberInfo = new
        {
            MethodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardThirdApprovalStampTemplateProductDataProvider.AddIfContainsFamily"
        };

        StringBuilder arguments = new();
        // The product is logged as its ToString text.
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
        _logger.Debug("{MethodName} is called {Arguments}", memberInfo.MethodName, arguments.ToString());
        Stopwatch sw;
        sw = Stopwatch.StartNew();
        try
        {
            // Forwarded via the specific standard product data provider interface; the flag is
            // returned unchanged.
            bool result = _specificProductDataProvider.AddIfContainsFamily(product);
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberInfo.MethodName, result, sw.ElapsedMilliseconds);
            return result;
        }
        catch (Exception ex)
        {
            // Written as a warning without elapsed time, then rethrown with the original stack
            // trace intact.
            _logger.Warning("{MethodName} throws {@Exception}", memberInfo.MethodName, ex);
            throw;
        }
    }

    /// <inheritdoc/>
    public Type FamilyFacadeType
    {
        get
        {
            var memberInfo = new
            {
                MethodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardThirdApprovalStampTemplateProductDataProvider.get_FamilyFacadeType"
            };

            StringBuilder arguments = new();
            _logger.Debug("{MethodName} is called {Arguments}", memberInfo.MethodName, arguments.ToString());
            Stopwatch sw;
            sw = Stopwatch.StartNew();
            try
            {
                // Each read goes to the wrapped object; no value is cached in the proxy.
                Type result = _specificProductDataProvider.FamilyFacadeType;
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", memberInfo.MethodName, result, sw.ElapsedMilliseconds);
                return result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", memberInfo.MethodName, ex);
                throw;
            }
        }
    }
}

/*
 * Forwards calls to one wrapped object that implements both product-provider interfaces, and logs
 * each call. Every member logs the call and its arguments, then times the forwarded call. It then
 * logs the result with the elapsed milliseconds, or logs a warning and rethrows if the call fails.
 * Both interface fields hold that same object, so calls through either interface reach one
 * instance.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.ProgramRepository.Products;

/// <summary>
/// The debugger steps through these members instead of stopping in them.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentStandardForm3StampTemplateProductDataProvider : IConcurrentSpecificStandardProductDataProvider, IConcurrentProgramProductProvider
{
    public ConstantList<IProgramProductData> GetProducts()
    {
        // Names the wrapped class, not this one, so log entries point at the provider whose method
        // actually ran.
        const string __methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardForm3StampTemplateProductDataProvider.GetProducts";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        // Started after the entry log, so the reported time covers only the forwarded call.
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __r = __item0.GetProducts();
            __stopwatch.Stop();
            // ElapsedMilliseconds counts whole milliseconds, so a call lasting 0.8 ms is logged as
            // 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __r, __stopwatch.ElapsedMilliseconds);
            return __r;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            // A bare throw keeps the original exception and its stack trace, so callers see the
            // failure unchanged.
            throw;
        }
    }

    public Boolean AddIfContainsFamily(IReadOnlyProduct product)
    {
        const string __methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardForm3StampTemplateProductDataProvider.AddIfContainsFamily";
        var __arguments = new StringBuilder();
        // The interpolation calls the product's ToString before the forwarded call, whatever the
        // log level is; a null product leaves the text after the equals sign empty.
        __arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __r = __item1.AddIfContainsFamily(product);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __r, __stopwatch.ElapsedMilliseconds);
            return __r;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Logged under the getter's runtime name, get_FamilyFacadeType, like a method call.
    /// </summary>
    public Type FamilyFacadeType
    {
        get
        {
            const string __methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardForm3StampTemplateProductDataProvider.get_FamilyFacadeType";
            var __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __r = __item1.FamilyFacadeType;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __r, __stopwatch.ElapsedMilliseconds);
                return __r;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Auto-generated code")]
    private readonly IConcurrentProgramProductProvider __item0;
    /// <summary>
    /// Same object as __item0, seen through the other interface; AddIfContainsFamily and
    /// FamilyFacadeType use it.
    /// </summary>
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Auto-generated code")]
    private readonly IConcurrentSpecificStandardProductDataProvider __item1;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentStandardForm3StampTemplateProductDataProvider(Object __value, ILogger logger)
    {
        // The null checks run before the casts, so a null argument is rejected here rather than
        // stored.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // An explicit cast throws InvalidCastException if __value lacks either interface, so a
        // mismatch fails at construction instead of at the first forwarded call.
        __item0 = (IConcurrentProgramProductProvider)__value;
        __item1 = (IConcurrentSpecificStandardProductDataProvider)__value;
    }
}

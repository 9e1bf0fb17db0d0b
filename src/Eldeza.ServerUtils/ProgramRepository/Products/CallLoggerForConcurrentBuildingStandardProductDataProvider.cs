/*
 * Wraps one object that implements both product provider interfaces and forwards every call to it,
 * logging the call and its arguments at debug level, then the return value and elapsed
 * milliseconds. If the inner call throws, it logs a warning with the exception and rethrows it
 * unchanged. The constructor casts the same object to both interfaces: GetProducts goes through
 * one reference, and AddIfContainsFamily and FamilyFacadeType go through the other.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding members and land in the
/// wrapped object instead.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentBuildingStandardProductDataProvider
    : IConcurrentSpecificStandardProductDataProvider,
      IConcurrentProgramProductProvider
{
    private readonly ILogger _logger;

    /// <summary>
    /// The null checks run first. A non-null __value that lacks either interface then fails its
    /// cast with InvalidCastException. When both casts succeed, both fields refer to the same
    /// object.
    /// </summary>
    internal CallLoggerForConcurrentBuildingStandardProductDataProvider(object __value,
        ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IConcurrentProgramProductProvider)__value;
        __item1 = (IConcurrentSpecificStandardProductDataProvider)__value;
    }

    public ConstantList<IProgramProductData> GetProducts()
    {
        const string __methodName =
            "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentBuildingStandardProductDataProvider.GetProducts";
        // GetProducts takes no arguments, so the builder stays empty and {Arguments} is logged as
        // an empty string.
        var __stringBuilder = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());

        // The stopwatch starts after the "is called" entry, so the time it reports covers only the
        // inner call. The catch path logs no elapsed time.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetProducts();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                stopwatch.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            // A bare throw rethrows the original exception with its stack trace intact, so callers
            // see the inner failure and not the wrapper.
            throw;
        }
    }

    public bool AddIfContainsFamily(IReadOnlyProduct product)
    {
        const string __methodName =
            "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentBuildingStandardProductDataProvider.AddIfContainsFamily";
        var __stringBuilder = new StringBuilder();
        // The argument text comes from the product's ToString. Interpolating a null product yields
        // an empty value rather than throwing, so any null handling is left to the inner
        // AddIfContainsFamily.
        __stringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item1.AddIfContainsFamily(product);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                stopwatch.ElapsedMilliseconds);

            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public Type FamilyFacadeType
    {
        get
        {
            // The logged name uses get_FamilyFacadeType, the metadata name of the property getter,
            // so property reads appear in the log like method calls.
            const string __methodName =
                "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentBuildingStandardProductDataProvider.get_FamilyFacadeType";
            var __stringBuilder = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item1.FamilyFacadeType;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result,
                    stopwatch.ElapsedMilliseconds);

                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }

    private readonly IConcurrentProgramProductProvider __item0;
    private readonly IConcurrentSpecificStandardProductDataProvider __item1;
}

/*
 * Wraps a connection-tree router provider so that each Provide call is logged. The arguments are
 * logged at Debug before the call, then either the result and elapsed milliseconds at Debug, or
 * the exception at Warning before it is rethrown. The constructor takes one object and casts it to
 * three interfaces. The call itself goes through the IRouterProvider of IProductDescriptionRouter
 * view.
 */
using System;
using System.Diagnostics;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Ventilation.RouterProviders;
/// <summary>
/// DebuggerStepThrough makes the debugger step through this wrapper's code instead of stopping in
/// it.
/// </summary>
[global::System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClassAttribute]
public sealed class CallLoggerForConnectionTreeProductRouterProvider : global::Eldeza.Ventilation.RouterProviders.IConnectionTreeProductRouterProvider, global::Eldeza.DescriptionRouters.DescriptionRouters.IRouterProvider<Eldeza.DescriptionRouters.DescriptionRouters.IProductDescriptionRouter<global::Eldeza.ModelsRepository.VentilationData.ProductVentilationSystemStructure>>, global::Eldeza.DescriptionRouters.DescriptionRouters.IRouterProvider
{
    private readonly global::Eldeza.Ventilation.RouterProviders.IConnectionTreeProductRouterProvider __item0;
    private readonly global::Eldeza.DescriptionRouters.DescriptionRouters.IRouterProvider __item1;
    private readonly global::Eldeza.DescriptionRouters.DescriptionRouters.IRouterProvider<Eldeza.DescriptionRouters.DescriptionRouters.IProductDescriptionRouter<global::Eldeza.ModelsRepository.VentilationData.ProductVentilationSystemStructure>> __item2;
    
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    
    /// <summary>
    /// The value must implement all three interfaces. Otherwise the casts throw
    /// InvalidCastException and no wrapper is built.
    /// </summary>
    internal CallLoggerForConnectionTreeProductRouterProvider(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (global::Eldeza.Ventilation.RouterProviders.IConnectionTreeProductRouterProvider)__value;
        __item1 = (global::Eldeza.DescriptionRouters.DescriptionRouters.IRouterProvider)__value;
        __item2 = (global::Eldeza.DescriptionRouters.DescriptionRouters.IRouterProvider<Eldeza.DescriptionRouters.DescriptionRouters.IProductDescriptionRouter<global::Eldeza.ModelsRepository.VentilationData.ProductVentilationSystemStructure>>)__value;
    }
    
    public Eldeza.DescriptionRouters.DescriptionRouters.IProductDescriptionRouter<global::Eldeza.ModelsRepository.VentilationData.ProductVentilationSystemStructure> Provide(IRepositoryDescriptionRouterWithNoneData router)
    {
        // The logged name is the wrapped provider's method, not this class, so log entries point
        // at ConnectionTreeProductRouterProvider.
        const string __methodName = @"Eldeza.Ventilation.RouterProviders.ConnectionTreeProductRouterProvider.Provide";
        var sb = new global::System.Text.StringBuilder();
        // The router is rendered through interpolation, so a null router appears as empty text.
        sb.Append($"Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router = {router} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, sb.ToString());
        var sw = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item2.Provide(router);
            // The stopwatch stops before logging, so the reported time covers only the wrapped
            // call.
            sw.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, sw.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception __exception)
        {
            // No elapsed time is logged on failure. The bare throw keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }
}

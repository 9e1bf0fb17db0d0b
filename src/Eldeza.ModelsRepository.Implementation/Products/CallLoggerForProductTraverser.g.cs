#nullable enable
#pragma warning disable CS0108, CS1591
using Prisarix.Common.Logging;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Implementation.Products
{

/// <summary>
/// Logs each original invocation of a method 
/// </summary>
[global::System.Diagnostics.DebuggerStepThrough]
[Interceptors.InterceptorProxyClassAttribute]
public sealed class CallLoggerForProductTraverser : Eldeza.ModelsRepository.Products.IProductTraverser
{
    private readonly Eldeza.ModelsRepository.Products.IProductTraverser __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    internal CallLoggerForProductTraverser(Eldeza.ModelsRepository.Products.IProductTraverser __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    public void PreorderTraversal(Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition, Eldeza.ModelsRepository.Products.PreOrderTraverseFlowController traverseFlowController, Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler)
    {
        const string MethodName = "Eldeza.ModelsRepository.Implementation.Products.ProductTraverser.PreorderTraversal";
        var __logMsg = new global::System.Text.StringBuilder();
        __logMsg.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition = {productInstanceComposition} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.PreOrderTraverseFlowController traverseFlowController = {traverseFlowController} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, __logMsg.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.PreorderTraversal(productInstanceComposition, traverseFlowController, cycleHandler);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exc)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, __exc);
            throw;
        }
    }

    public void PreorderTraversal<TAdditionalData>(Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition, TAdditionalData initialAdditionalData, Eldeza.ModelsRepository.Products.PreOrderTraverseFlowController<TAdditionalData> traverseFlowController, Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler)
    {
        const string MethodName = "Eldeza.ModelsRepository.Implementation.Products.ProductTraverser.PreorderTraversal";
        var __logMsg = new global::System.Text.StringBuilder();
        __logMsg.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition = {productInstanceComposition} ");
        __logMsg.Append($"{typeof(TAdditionalData)} initialAdditionalData = {initialAdditionalData} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.PreOrderTraverseFlowController<TAdditionalData> traverseFlowController = {traverseFlowController} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, __logMsg.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.PreorderTraversal<TAdditionalData>(productInstanceComposition, initialAdditionalData, traverseFlowController, cycleHandler);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exc)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, __exc);
            throw;
        }
    }

    public Eldeza.ModelsRepository.Products.TraversalResult<T> PostorderTraversal<T>(Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition, Eldeza.ModelsRepository.Products.PostOrderTraverseFlowController<T> traverseFlowController, Eldeza.ModelsRepository.Products.CompositionDataBuilder<T> dataBuilder, Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler)
    {
        const string MethodName = "Eldeza.ModelsRepository.Implementation.Products.ProductTraverser.PostorderTraversal";
        var __logMsg = new global::System.Text.StringBuilder();
        __logMsg.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition = {productInstanceComposition} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.PostOrderTraverseFlowController<T> traverseFlowController = {traverseFlowController} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.CompositionDataBuilder<T> dataBuilder = {dataBuilder} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, __logMsg.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result_ = __item0.PostorderTraversal<T>(productInstanceComposition, traverseFlowController, dataBuilder, cycleHandler);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result_, __stopwatch.ElapsedMilliseconds);
            return __result_;
        }
        catch (global::System.Exception __exc)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, __exc);
            throw;
        }
    }

    public Eldeza.ModelsRepository.Products.TraversalResult<T> PostorderTraversal<T>(Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance, Eldeza.ModelsRepository.Products.PostOrderTraverseFlowController<T> traverseFlowController, Eldeza.ModelsRepository.Products.ProductInstanceDataBuilder<T> dataBuilder, Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler)
    {
        const string MethodName = "Eldeza.ModelsRepository.Implementation.Products.ProductTraverser.PostorderTraversal";
        var __logMsg = new global::System.Text.StringBuilder();
        __logMsg.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.PostOrderTraverseFlowController<T> traverseFlowController = {traverseFlowController} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.ProductInstanceDataBuilder<T> dataBuilder = {dataBuilder} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, __logMsg.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result_ = __item0.PostorderTraversal<T>(productInstance, traverseFlowController, dataBuilder, cycleHandler);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result_, __stopwatch.ElapsedMilliseconds);
            return __result_;
        }
        catch (global::System.Exception __exc)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, __exc);
            throw;
        }
    }

    public Eldeza.ModelsRepository.Products.TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition, Eldeza.ModelsRepository.Products.PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController, Eldeza.ModelsRepository.Products.CompositionDataBuilder<TAdditionalData, TData> dataBuilder, Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler)
    {
        const string MethodName = "Eldeza.ModelsRepository.Implementation.Products.ProductTraverser.PostorderTraversal";
        var __logMsg = new global::System.Text.StringBuilder();
        __logMsg.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstanceComposition productInstanceComposition = {productInstanceComposition} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController = {traverseFlowController} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.CompositionDataBuilder<TAdditionalData, TData> dataBuilder = {dataBuilder} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, __logMsg.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result_ = __item0.PostorderTraversal<TAdditionalData, TData>(productInstanceComposition, traverseFlowController, dataBuilder, cycleHandler);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result_, __stopwatch.ElapsedMilliseconds);
            return __result_;
        }
        catch (global::System.Exception __exc)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, __exc);
            throw;
        }
    }

    public Eldeza.ModelsRepository.Products.TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance, Eldeza.ModelsRepository.Products.PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController, Eldeza.ModelsRepository.Products.ProductInstanceDataBuilder<TAdditionalData, TData> dataBuilder, Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler)
    {
        const string MethodName = "Eldeza.ModelsRepository.Implementation.Products.ProductTraverser.PostorderTraversal";
        var __logMsg = new global::System.Text.StringBuilder();
        __logMsg.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController = {traverseFlowController} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.ProductInstanceDataBuilder<TAdditionalData, TData> dataBuilder = {dataBuilder} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, __logMsg.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result_ = __item0.PostorderTraversal<TAdditionalData, TData>(productInstance, traverseFlowController, dataBuilder, cycleHandler);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result_, __stopwatch.ElapsedMilliseconds);
            return __result_;
        }
        catch (global::System.Exception __exc)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, __exc);
            throw;
        }
    }

    public T PostorderTraversal<T>(Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance, Eldeza.ModelsRepository.Products.ProductInstanceDataBuilder<T> dataBuilder, Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler)
    {
        const string MethodName = "Eldeza.ModelsRepository.Implementation.Products.ProductTraverser.PostorderTraversal";
        var __logMsg = new global::System.Text.StringBuilder();
        __logMsg.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.ProductInstanceDataBuilder<T> dataBuilder = {dataBuilder} ");
        __logMsg.Append($"Eldeza.ModelsRepository.Products.CycleHandler? cycleHandler = {cycleHandler} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, __logMsg.ToString());
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result_ = __item0.PostorderTraversal<T>(productInstance, dataBuilder, cycleHandler);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result_, __stopwatch.ElapsedMilliseconds);
            return __result_;
        }
        catch (global::System.Exception __exc)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, __exc);
            throw;
        }
    }
}
}
#pragma warning restore CS0108, CS1591
#nullable restore

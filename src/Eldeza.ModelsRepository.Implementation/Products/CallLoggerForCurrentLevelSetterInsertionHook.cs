/*
 * Logs each OnProductAdding call made through an IProductInsertionHook and times it, forwarding
 * all three arguments unchanged to the wrapped hook. The entry log lists productInstance and
 * productView. destinationProduct is forwarded but left out of the log. An exception from the hook
 * is logged as a warning and rethrown as is.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation.Products;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForCurrentLevelSetterInsertionHook : IProductInsertionHook
{
    private readonly IProductInsertionHook _decorated;
    private readonly ILogger _logger;

    internal CallLoggerForCurrentLevelSetterInsertionHook(IProductInsertionHook decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        _decorated = decorated;
    }

    public void OnProductAdding(IProduct destinationProduct, IProductInstance productInstance, IProductView productView)
    {
        string methodName = "Eldeza.ModelsRepository.Implementation.Products.CurrentLevelSetterInsertionHook.OnProductAdding";
        StringBuilder arguments = new StringBuilder();
        // Only these two arguments are formatted; destinationProduct still reaches the wrapped
        // hook in the call below.
        arguments.Append($"Eldeza.ModelsRepository.Products.IProductInstance productInstance = {productInstance} ");
        arguments.Append($"Eldeza.ModelsRepository.Views.IProductView productView = {productView} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            _decorated.OnProductAdding(destinationProduct, productInstance, productView);
            stopwatch.Stop();
            // No return value exists to log, so this line records only that the hook finished and
            // how many milliseconds it took.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}

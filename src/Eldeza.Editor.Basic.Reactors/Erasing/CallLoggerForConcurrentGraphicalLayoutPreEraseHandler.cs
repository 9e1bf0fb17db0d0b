/*
 * Logging proxy around a pre-erase handler for product instances. Handle logs both arguments at
 * debug level, forwards the call unchanged, and logs the elapsed milliseconds when it returns. A
 * thrown exception is logged as a warning with its structure and then rethrown.
 */
using System.Diagnostics;
using System.Text;

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentGraphicalLayoutPreEraseHandler : IConcurrentProductInstancePreEraseHandler
{
    private readonly IConcurrentProductInstancePreEraseHandler _decorated;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentGraphicalLayoutPreEraseHandler(IConcurrentProductInstancePreEraseHandler decorated, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(decorated);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _decorated = decorated;
    }

    public void Handle(IProductInstance productInstanceToErase, IProduct sourceProduct)
    {
        // The logged method name is the wrapped handler's, not this proxy's.
        const string methodName = "Eldeza.Editor.Basic.Reactors.Erasing.ConcurrentGraphicalLayoutPreEraseHandler.Handle";

        var arguments = new StringBuilder();
        // Each argument is rendered through its ToString, together with its type and parameter
        // name, into one space-separated text.
        arguments.Append($"Eldeza.ModelsRepository.Products.IProductInstance productInstanceToErase = {productInstanceToErase} ");
        arguments.Append($"Eldeza.ModelsRepository.Products.IProduct sourceProduct = {sourceProduct} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            _decorated.Handle(productInstanceToErase, sourceProduct);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch(Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // Rethrowing with a bare throw leaves the exception and its stack trace unchanged for
            // the caller.
            throw;
        }
    }
}

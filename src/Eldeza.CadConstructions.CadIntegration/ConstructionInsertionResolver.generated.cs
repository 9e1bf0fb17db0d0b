/*
 * Wraps another product insertion resolver and forwards ResolveAsync to it unchanged. Before the
 * call it logs the method name and arguments at debug level, and after it logs the elapsed time.
 * Any exception thrown while obtaining the task is logged as an error and rethrown. The task
 * itself is never awaited here, so faults that surface only through the task are not logged.
 */
namespace Eldeza.CadConstructions.CadIntegration;

using global::Prisarix.Common.Logging;
[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConstructionInsertionResolver : global::Eldeza.CadProjectDemo.Commands.IProductInsertionResolver
{
    private readonly global::Eldeza.CadProjectDemo.Commands.IProductInsertionResolver __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConstructionInsertionResolver(global::Eldeza.CadProjectDemo.Commands.IProductInsertionResolver @__value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(@__value);
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
        this._logger = logger;
        __item0 = @__value;
    }
    public global::Eldeza.CadPlatform.Tasks.CadTask<global::Eldeza.Functional.Fallible<global::Eldeza.Functional.Optional<global::Eldeza.ModelsRepository.DataProvider.InsertionDetails>>> ResolveAsync(global::Eldeza.ModelsRepository.DataProvider.ModelId destinationProductId, global::Eldeza.ModelsRepository.DataProvider.ViewId viewId, global::Eldeza.ModelsRepository.DataProvider.ProductId productToInsertId)
    {
        const string MethodName = "Eldeza.CadConstructions.CadIntegration.ConstructionInsertionResolver.ResolveAsync";
        // Each argument is written as its type, name and value, followed by a space, using the
        // ids' string conversion.
        var arguments = new global::System.Text.StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ModelId destinationProductId = {destinationProductId} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productToInsertId = {productToInsertId} ");
        // The logger receives the method name and the argument text as named template values, not
        // as a preformatted string.
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var task = __item0.ResolveAsync(destinationProductId, viewId, productToInsertId);
            // The returned task is handed back as is; only the synchronous part of the call is timed.
            _logger.Debug("{MethodName} returned a task after {ElapsedMilliseconds} ms", MethodName, stopwatch.ElapsedMilliseconds);
            return task;
        }
        catch (global::System.Exception exception)
        {
            _logger.Error("{MethodName} throws {@Exception}", MethodName, exception);
            // A bare throw keeps the original stack trace for the caller.
            throw;
        }
    }
}

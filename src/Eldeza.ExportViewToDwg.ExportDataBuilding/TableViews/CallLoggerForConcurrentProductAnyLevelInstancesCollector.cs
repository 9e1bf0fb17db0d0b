/*
 * Wraps an IConcurrentProductAnyLevelInstancesCollector and logs each Collect call. The arguments
 * are logged at Debug level before the call is passed on. After a normal return, the result and
 * the elapsed milliseconds are logged at Debug level. Any exception is logged at Warning level and
 * then rethrown. The wrapped collector does all the work.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.TableView.DataProvider.Data;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.TableViews;

[InterceptorProxyClass]
[DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentProductAnyLevelInstancesCollector : IConcurrentProductAnyLevelInstancesCollector
{
    private readonly IConcurrentProductAnyLevelInstancesCollector __item;
    private readonly ILogger _logger;

    /// <summary>
    /// Both arguments are required, and a null for either throws ArgumentNullException before any
    /// field is set.
    /// </summary>
    internal CallLoggerForConcurrentProductAnyLevelInstancesCollector(IConcurrentProductAnyLevelInstancesCollector __value, ILogger logger)
    {
        _ = __value ?? throw new ArgumentNullException(nameof(__value));
        _ = logger ?? throw new ArgumentNullException(nameof(logger));
        _logger = logger;
        this.__item = __value;
    }

    public InstancesCollection Collect(IRepositoryReadAccess readAccess, IReadOnlyProduct product)
    {
        const string MethodName = "Eldeza.ExportViewToDwg.ExportDataBuilding.TableViews.ConcurrentProductAnyLevelInstancesCollector.Collect";
        // Each argument is rendered through its ToString, so the log shows whatever text those
        // objects produce.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess {nameof(readAccess)} = {readAccess} ");
        arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct {nameof(product)} = {product} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item.Collect(readAccess, product);
            // The stopwatch is stopped before logging, so the measured time covers only the
            // wrapped call.
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // The bare throw keeps the original stack trace, and no elapsed time is logged on this
            // path.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            throw;
        }
    }
}

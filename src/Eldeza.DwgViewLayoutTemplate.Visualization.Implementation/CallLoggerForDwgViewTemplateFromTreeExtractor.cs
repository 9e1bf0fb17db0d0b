/*
 * Wraps an IDwgViewTemplateFromTreeExtractor so each Extract call on a tree root is logged. A
 * Debug entry records the root's text, and the forwarded call is timed by a Stopwatch. A second
 * Debug entry then records the resulting ViewDesignTemplate and the whole milliseconds taken; if
 * extraction throws, a Warning is logged and the exception is rethrown.
 */
using System;
using System.Text;

using Eldeza.DwgViewLayoutTemplate.Visualization;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForDwgViewTemplateFromTreeExtractor : IDwgViewTemplateFromTreeExtractor
{
    internal CallLoggerForDwgViewTemplateFromTreeExtractor(IDwgViewTemplateFromTreeExtractor __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    readonly IDwgViewTemplateFromTreeExtractor __item0;
    readonly ILogger _logger;

    public Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate Extract(Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.DwgViewTemplateRootTreeItem root)
    {
        // The logged name is the fixed DwgViewTemplateFromTreeExtractor.Extract string, whatever
        // type __item0 actually has.
        var methodName = "Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.DwgViewTemplateFromTreeExtractor.Extract";

        var methodArgs = new StringBuilder();
        methodArgs.Append($"Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems.DwgViewTemplateRootTreeItem root = {root} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, methodArgs.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Only this call is timed; the root is passed through unchanged and the extractor's
            // result is returned as is.
            var returnValue = __item0.Extract(root);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);

            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
